/*
 * Runs the mission flow of the driving scene using static state that outlives scene reloads. Start
 * shows the object for MissionNoToPlay and sets the clock and GameStart; Update reacts once to
 * MissionComplete or GameOver by freezing the selected vehicle and hiding controls. The button
 * handlers change the static mission state and reload the scene so Start runs again with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission2Play : MonoBehaviour
{
    /// <summary>
    /// Mission being played, starting at 1; static, so it survives LoadLevel and is read by
    /// CarPosition and MissionPass.
    /// </summary>
    public static int MissionNoToPlay = 1;
    public GameObject Mission1;
    public GameObject Mission2;
    public GameObject Mission3;
    public GameObject Mission4;
    public GameObject Mission5;
    public GameObject CarControls;
    public GameObject MissionComplete;
    public GameObject LoadImage;
    public GameObject Accelerator;
    public GameObject Brake;
    /// <summary>
    /// Set to true by RestartMission for the TownRestart button and cleared by MainMenu.
    /// </summary>
    public static bool TownMissions;
    public static bool ForestMissions;
    public GameObject InfoPanel;
    public GameObject RateUsPanel;

    public GameObject[] Vehicle;
    int VehicleNumber;
    /// <summary>
    /// Guards Update so the complete or game-over handling runs once; each scene load makes a new
    /// instance with it true.
    /// </summary>
    bool Check = true;

    // Use this for initialization
    void Start()
    {
        VehicleNumber = PlayerPrefs.GetInt("SelectedCar", 0);
        // Times are seconds. The first tick comes after 1 s and decrements first, so 31 shows 30.
        // Mission 1 clears GameStart, so its clock waits until GameBegins is called.
        if (MissionNoToPlay <= 1)
        {
            GameManager.GameStart = false;
            Accelerator.gameObject.SetActive(true);
            Brake.gameObject.SetActive(true);
            InfoPanel.gameObject.SetActive(true);
            Mission1.gameObject.SetActive(true);
            if (TownMissions)
            {
                GameManager.time = 31;
            }
            else
            {
                GameManager.time = 151;
            }
        }
        // Missions 2 to 5 start the clock at once.
        if (MissionNoToPlay == 2)
        {
            GameManager.GameStart = true;
            Mission2.gameObject.SetActive(true);
            if (TownMissions)
            {
                GameManager.time = 36;
            }
            else
            {
                GameManager.time = 151;
            }
        }
        if (MissionNoToPlay == 3)
        {
            GameManager.GameStart = true;
            Mission3.gameObject.SetActive(true);
            if (TownMissions)
            {
                GameManager.time = 41;
            }
            else
            {
                GameManager.time = 151;
            }
        }
        if (MissionNoToPlay == 4)
        {
            GameManager.GameStart = true;
            Mission4.gameObject.SetActive(true);
            if (TownMissions)
            {
                GameManager.time = 61;
            }
            else
            {
                GameManager.time = 131;
            }
        }

        if (MissionNoToPlay == 5)
        {
            GameManager.GameStart = true;
            Mission5.gameObject.SetActive(true);
            if (TownMissions)
            {
                GameManager.time = 81;
            }
            else
            {
                GameManager.time = 160;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        
        // Completion wins over game over in the same frame, since it clears Check first.
        if (MissionPass.MissionComplete && Check)
        {
            Check = false;
            CarControls.gameObject.SetActive(false);
            MissionComplete.gameObject.SetActive(true);
            Invoke("RateUsPop",1f);
            Vehicle[VehicleNumber].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
        if (GameManager.GameOver && Check)
        {
            Check = false;
            Vehicle[VehicleNumber].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            CarControls.gameObject.SetActive(false);

        }

    }
    public void NextMission2Play()
    {
        // Advances before reloading; for example forest mission 2 becomes 3 and turns PartsMission
        // on, which makes BoxChecker wait for a part 1 flag. Town missions, and forest 1 and 2,
        // turn it off.
        MissionNoToPlay++;
        MissionsScript.PartsMission = !TownMissions && MissionNoToPlay >= 3;
        MissionPass.MissionComplete = false;
        Check = true;
        // Beyond 5 no branch matches, so nothing is shown and the scene is not reloaded.
        if (MissionNoToPlay <= 1)
        {
            Mission1.gameObject.SetActive(true);
            LoadImage.gameObject.SetActive(true);
            Application.LoadLevel(Application.loadedLevel);
        }
        if (MissionNoToPlay == 2)
        {
            Mission2.gameObject.SetActive(true);
            LoadImage.gameObject.SetActive(true);
            Application.LoadLevel(Application.loadedLevel);
        }
        if (MissionNoToPlay == 3)
        {
            Mission3.gameObject.SetActive(true);
            LoadImage.gameObject.SetActive(true);
            Application.LoadLevel(Application.loadedLevel);
        }
        if (MissionNoToPlay == 4)
        {
            Mission4.gameObject.SetActive(true);
            LoadImage.gameObject.SetActive(true);
            Application.LoadLevel(Application.loadedLevel);

        }
        if (MissionNoToPlay == 5)
        {
            Mission5.gameObject.SetActive(true);
            LoadImage.gameObject.SetActive(true);
            Application.LoadLevel(Application.loadedLevel);

        }
    }

    public void RestartMission(Button btn)
    {
        if (MissionNoToPlay == 1)
        {
            GameManager.GameStart = false;
        }
        // Only the button named TownRestart switches to town missions; any other button keeps the
        // current setting.
        if(btn.gameObject.name== "TownRestart")
        {
            TownMissions = true;
        }
        CarControls.gameObject.SetActive(false);
        Check = true;
        LoadImage.gameObject.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);
        // Clearing GameOver and MissionComplete keeps the reloaded scene from starting in a
        // finished state.
        GameManager.GameOver = false;
        MissionPass.MissionComplete = false;
    }
    public void MainMenu()
    {
        TownMissions = false;
        Check = true;
        LoadImage.gameObject.SetActive(true);
        // Scene index 1 is loaded; TownMissions is cleared but MissionNoToPlay is kept.
        Application.LoadLevel(1);
        GameManager.GameOver = false;
        MissionPass.MissionComplete = false;
    }

    /// <summary>
    /// Invoked by Update 1 s after completion.
    /// </summary>
    void RateUsPop()
    {
        RateUsPanel.gameObject.SetActive(true);
    }
}
