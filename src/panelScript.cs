/*
 * Start panel for a truck scene. Until turnOffPanel runs, Update keeps the truck's controller from
 * driving. turnOffPanel turns on mobile and steering-wheel input, shows the truck and box, sets
 * the timer from the scene index and hides the panel. The other public methods show loadingImg and
 * start coroutines that wait one second and then load the same scene, the next or previous one, or
 * a menu scene.
 */
using UnityEngine;
using System.Collections;

public class panelScript : MonoBehaviour {

    public GameObject truck2;

    private RCCCarControllerV2 carbrains;

    private truckMaxSpeedControl tspeed;

    private boxDetectionScript boxDetection;

    public bool startGame;
    public GameObject boxx;
    public GameObject rccCanvas;
    public GameObject loadingImg;
    // Use this for initialization
    void Start() {
        startGame = false;
        // Start reads components from truck2 and rccCanvas, so truck2, rccCanvas and loadingImg
        // must be assigned before it runs.
        carbrains = truck2.GetComponent<RCCCarControllerV2>();
        tspeed = truck2.GetComponent<truckMaxSpeedControl>();
        loadingImg.SetActive(false);
        boxDetection= rccCanvas.GetComponent<boxDetectionScript>();
    }

    // Update is called once per frame
    void Update() {

        if (startGame)
        {
            // Expects rccCanvas to have at least two children, the mobile controller first and the
            // steering wheel second; both are turned on every frame while startGame is set.
            GameObject c_mobileController = rccCanvas.transform.GetChild(0).gameObject;
            GameObject c_steeringWheel = rccCanvas.transform.GetChild(1).gameObject;

            if (c_mobileController && c_steeringWheel)
            {
                c_mobileController.SetActive(true);
                c_steeringWheel.SetActive(true);
            }

        }
        else
        {
            // Set again every frame, so the truck cannot be driven while the panel is showing.
            carbrains.canControl = false;
        }

    }

    public void turnOffPanel()
    {

        carbrains.mobileController = true;
        carbrains.steeringWheelControl = true;

        startGame = true;
        truck2.SetActive(true);

        if(boxx!=null)
        {
            boxx.SetActive(true);

            // Adding the Rigidbody here puts the box under physics only once play starts.
            boxx.gameObject.AddComponent<Rigidbody>();
        }

        // The scene index picks the timer: scenes 3–4 get 60, scenes 5–6 get 90, and scenes 7–9
        // get 150 plus kp 25 on the truck; other scenes keep their current values.
        int level = Application.loadedLevel;

        if (level == 3 || level == 4)
        {
            boxDetection.timerCount = 60;
        }
        if (level == 5 || level == 6)
        {
            boxDetection.timerCount = 90;
        }
        if (level == 7 || level == 8 || level == 9)
        {
            tspeed.kp = 25.0f;
           boxDetection.timerCount = 150;
        }
        this.gameObject.SetActive(false);

    }

     public void restartGame()
    {
        loadingImg.SetActive(true);
        StartCoroutine(restartFunction());
    }

    IEnumerator restartFunction()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(Application.loadedLevel);
        turnOffPanel();
        loadingImg.SetActive(false);
    }

    public void next()
    {
        loadingImg.SetActive(true);
        StartCoroutine(nextFunction());
    }

    public void prev()
    {
        loadingImg.SetActive(true);
        StartCoroutine(prevFunction());
    }


     IEnumerator nextFunction()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(Application.loadedLevel + 1);
        loadingImg.SetActive(false);
    }

    IEnumerator prevFunction()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(Application.loadedLevel - 1);
        loadingImg.SetActive(false);
    }

    public void goToForestMenu()
    {
        loadingImg.SetActive(true);
        StartCoroutine(forestMenuFunction());
    }

    IEnumerator forestMenuFunction()
    {
        yield return new WaitForSeconds(1f);
        // Destroys every active GameObject that is found, so objects kept across loads do not
        // carry over into the menu scene.
        foreach(GameObject o in FindObjectsOfType<GameObject>())
        {
            Destroy(o);
        }
        int aux = Application.loadedLevel;

        // Scenes 3–6 go back to scene 1; any other scene goes to scene 2.
        if(aux==5||aux==6|| aux == 3 || aux == 4)
        {
            Application.LoadLevel(1);
        }
        else
        {
            Application.LoadLevel(2);
        }

        loadingImg.SetActive(false);
        
    }



}
