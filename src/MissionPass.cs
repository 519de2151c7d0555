/*
 * Handles the car reaching a mission goal trigger: pays money, records progress and either
 * finishes the mission or, for forest missions 3 to 5, switches from part 1 to part 2. Finishing
 * hides the car and canvas and shows Santa; after 2 s SantaAnim swaps to the children camera, and
 * after 4 s MissionDone sets MissionComplete, which Mission2Play and GameManager read.
 */
using UnityEngine;

public class MissionPass : MonoBehaviour
{
    /// <summary>
    /// Shared completion flag; set by MissionDone, cleared by Mission2Play before reloads.
    /// </summary>
    public static bool MissionComplete = false;

    public GameObject Mission3Part1;
    public GameObject Mission3Part2;
    public GameObject Mission4Part1;
    public GameObject Mission4Part2;
    public GameObject Mission5Part1;
    public GameObject Mission5Part2;

    /// <summary>
    /// Part 1 flags for forest missions 3 to 5; BoxChecker and CarPosition read them, and a
    /// finishing forest entry clears all three.
    /// </summary>
    public static bool Mission3Part1Complete;
    public static bool Mission4Part1Complete;
    public static bool Mission5Part1Complete;

    public GameObject Santa;
    public GameObject MainCamera;
    public GameObject ChildrenCamera;
    public GameObject Canvas;
    public GameObject MissionDonePanel;

    /// <summary>
    /// The car root, two parents above the collider that entered.
    /// </summary>
    GameObject Vehicle;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Only a town or forest car collider counts: time is frozen and money is paid, coins × 20
    /// plus remaining time × 5. For example, 4 coins and 30 s give 80 + 150 = 230.
    /// </summary>
    void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.tag != "Town Car Collider" && obj.gameObject.tag != "Forest Car Collider")
        {
            return;
        }
        // Payment comes before the MissionComplete checks, so every qualifying entry, part 1
        // included, adds to the saved total.
        GameManager.TimeFreeze = true;
        GameManager.MoneyCounter += GameManager.CoinsCounter * 20 + GameManager.time * 5;
        Debug.Log(GameManager.time);
        PlayerPrefs.SetInt(GameManager.MoneyCounterKey, GameManager.MoneyCounter);
        if (obj.gameObject.tag == "Town Car Collider" && !MissionComplete)
        {
            Canvas.gameObject.SetActive(false);
            // The collider sits two levels below the car root, which is hidden while Santa plays.
            Vehicle = obj.transform.parent.parent.gameObject;
            Vehicle.gameObject.SetActive(false);
            Santa.gameObject.SetActive(true);
            MainCamera.gameObject.SetActive(false);
            MissionDonePanel.GetComponent<Animation>().Play();
            Invoke("SantaAnim", 2f);
            // Advances progress only when this mission is the next unplayed one. The static count
            // and the saved key both get the mission number: playing 3 with count 2 gives 3.
            if (Mission2Play.MissionNoToPlay == MissionsScript.TownMissionCount + 1)
            {
                MissionsScript.TownMissionCount = Mission2Play.MissionNoToPlay;
                PlayerPrefs.SetInt(MissionsScript.TownMissionCountkey, Mission2Play.MissionNoToPlay);
            }
            Invoke("MissionDone", 4f);
            // Disabling this goal stops further entries from firing it.
            gameObject.SetActive(false);
        }
        if (obj.gameObject.tag == "Forest Car Collider" && !MissionComplete)
        {
            // Forest progress is saved on any entry, before the part check, so part 1 of mission 3
            // already counts it.
            if (Mission2Play.MissionNoToPlay == MissionsScript.ForestMissionCount + 1)
            {
                MissionsScript.ForestMissionCount = Mission2Play.MissionNoToPlay;
                PlayerPrefs.SetInt(MissionsScript.ForestMissionCountkey, Mission2Play.MissionNoToPlay);
            }
            // Missions 1 and 2 finish on the first entry; 3 to 5 finish here only once a part 1
            // flag is set.
            if (Mission2Play.MissionNoToPlay < 3 || Mission3Part1Complete || Mission4Part1Complete||Mission5Part1Complete)
            {
                Canvas.gameObject.SetActive(false);
                Vehicle = obj.transform.parent.parent.gameObject;
                Vehicle.gameObject.SetActive(false);
                Santa.gameObject.SetActive(true);
                MainCamera.gameObject.SetActive(false);
                MissionDonePanel.GetComponent<Animation>().Play();
                Invoke("SantaAnim", 2f);
                // Clearing the flags lets the next forest mission start at part 1.
                Mission3Part1Complete = false;
                Mission4Part1Complete = false;
                Mission5Part1Complete = false;
                Invoke("MissionDone", 4f);
                gameObject.SetActive(false);
            }
            // Part 1 of mission 3 restarts the clock from 61, swaps in the part 2 objects and turns
            // this trigger off.
            else if (Mission2Play.MissionNoToPlay == 3 && !Mission3Part1Complete)
            {
                MissionDonePanel.GetComponent<Animation>().Play();
                GameManager.time = 61;
                GameManager.TimeFreeze = false;
                Mission3Part1Complete = true;
                gameObject.SetActive(false);
                Mission3Part1.gameObject.SetActive(false);
                Mission3Part2.gameObject.SetActive(true);
            }
            // For missions 4 and 5 this trigger stays active after part 1, with the clock restarted
            // from 101 or 91.
            else if (Mission2Play.MissionNoToPlay == 4 && !Mission4Part1Complete)
            {
                MissionDonePanel.GetComponent<Animation>().Play();
                GameManager.time = 101;
                GameManager.TimeFreeze = false;
                // Setting the flag sends the next entry to this trigger down the finishing branch
                // above.
                Mission4Part1Complete = true;
                Mission4Part1.gameObject.SetActive(false);
                Mission4Part2.gameObject.SetActive(true);
            }
            else if (Mission2Play.MissionNoToPlay == 5 && !Mission5Part1Complete)
            {
                MissionDonePanel.GetComponent<Animation>().Play();
                GameManager.time = 91;
                GameManager.TimeFreeze = false;
                Mission5Part1Complete = true;
                Mission5Part1.gameObject.SetActive(false);
                Mission5Part2.gameObject.SetActive(true);

            }

        }

    }
    /// <summary>
    /// Scheduled 4 s after a finishing entry; MissionComplete set here starts Mission2Play's
    /// complete handling and stops the clock.
    /// </summary>
    void MissionDone()
    {
        GameManager.TimeFreeze = false;
        MissionDonePanel.GetComponent<Animation>().Play();
        ChildrenCamera.gameObject.SetActive(false);
        MissionComplete = true;
        // Hides the parent of this goal, together with the goal and its siblings.
        gameObject.transform.parent.gameObject.SetActive(false);
        MainCamera.gameObject.SetActive(true);

    }
    /// <summary>
    /// At 2 s the Santa object gives way to the children camera, which MissionDone hides again at 4
    /// s.
    /// </summary>
    void SantaAnim()
    {
        ChildrenCamera.gameObject.SetActive(true);
        Santa.gameObject.SetActive(false);
    }


}
