/*
 * Holds the round state shared through static fields: remaining time, coins, saved money and the
 * GameOver, GameStart and TimeFreeze flags. Start loads money and starts a once-per-second
 * countdown; Update shows coins and settles a game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static int time;
    public Text TimeCountTxt;
    public Text CoinCountText;
    public static int CoinsCounter;
    public static int MoneyCounter;
    public static bool GameOver;
    public static bool GameStart;
    public GameObject GameOverPanel;
    public AnimationClip TimeChanging;
    public static bool TimeFreeze;
    public static string MoneyCounterKey = "MoneyCollectedCount";
    // Use this for initialization
    void Start()
    {
        MoneyCounter = PlayerPrefs.GetInt(MoneyCounterKey, 0);
        if (!GameOver)
        {
            InvokeRepeating("TimeCounter", 1, 1);
        }
        CoinsCounter = 0;

    }
    // Update is called once per frame
    void Update()
    {
       
        CoinCountText.text = "" + CoinsCounter;
        if (GameOver)
        {
            
            // Each coin pays 20, so 3 coins add 60; GameOver is cleared afterwards so this runs
            // once per game over.
            MoneyCounter += CoinsCounter * 20;
            PlayerPrefs.SetInt(MoneyCounterKey, MoneyCounter);
            GameOverPanel.SetActive(true);

            GameOver = false;
        }

    }

    void TimeCounter()
    {
        if (!GameOver && GameStart && !MissionPass.MissionComplete && !TimeFreeze)
        {
            time--;
            TimeCountTxt.text = "" + time;

            // From 31 the clock shows 9 on the 22nd tick, the first tick to play the warning
            // animation.
            if (time < 10)
            {
                TimeCountTxt.GetComponent<Animation>().clip = TimeChanging;
                TimeCountTxt.GetComponent<Animation>().Play();
            }
            // Reaching 0 ends the round, and with GameStart false later ticks no longer count
            // down.
            if (time == 0)
            {
                GameOver = true;
                GameStart = false;
            }
        }
    }

    public void GameBegins()
    {
        GameStart = true;
    }
}
