/*
 * Keeps this object, the vehicle, canvas, box, camera, light and t1 alive across scene loads.
 * Every frame outside scenes 1 and 2, it shows panl until the canvas's boxDetectionScript sets sg,
 * turns the camera on and turns its mainCameraRotation off; in scenes 1 and 2 it hides panl. After
 * each load into another scene, once() resets the panels and moves the vehicle and box to tagged
 * markers in the new scene.
 */
using UnityEngine;

public class persist : MonoBehaviour {


    public GameObject vehicle;
    public GameObject cnvs, t1, bx, camera, dlight,panl;

    private boxDetectionScript boxDetection;

    public int i;

    public bool again;

    public bool l1, l2, l3, l4, l5, l6, l7;

    void Awake()
    {
        boxDetection = cnvs.GetComponent<boxDetectionScript>();

        DontDestroyOnLoad(this);

        DontDestroyOnLoad(vehicle);

        DontDestroyOnLoad(cnvs);

        DontDestroyOnLoad(bx);

        DontDestroyOnLoad(camera);

        DontDestroyOnLoad(t1);

        DontDestroyOnLoad(dlight);

        again = true;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        boxDetection = cnvs.GetComponent<boxDetectionScript>();

        Camera mainCamera = camera.GetComponent<Camera>();

        mainCameraRotation cameraTilt = camera.GetComponent<mainCameraRotation>();

        if (Application.loadedLevel!=1 && Application.loadedLevel!=2)
        {
            if(!boxDetection.sg)
                panl.SetActive(true);

            if(boxDetection.sg)
            {
                bx.gameObject.AddComponent<Rigidbody>();
            }

            if(mainCamera!=null)
            {
                mainCamera.enabled = true;
            }

            if(cameraTilt!=null)
            {
                cameraTilt.enabled = false;
            }

        }
        else
        {
            panl.SetActive(false);

            Debug.Log("**************************************************");
        }
    }

    void OnLevelWasLoaded(int level)
    {
        if(level ==1 || level ==2)
        {
            panl.SetActive(false);

            Debug.Log("**************************************************");

        }
        else
        {
            boxDetection.counter = 0;

            if (boxDetection != null)
            {
                again = once();
            }
        }

    }

    bool once()
    {
        cnvs.gameObject.SetActive(true);

        // Expects panl's first child to be the start panel and its second child the loading panel.
        GameObject c_panel = panl.transform.GetChild(0).gameObject;
        GameObject c_panelLoading = panl.transform.GetChild(1).gameObject;


        c_panel.SetActive(true);
        c_panelLoading.SetActive(false);

        // Objects with these tags mark where the kept vehicle and box should stand in the newly
        // loaded scene; if a tag is not found, that object stays where it was.
        GameObject c_vehicle = GameObject.FindWithTag("carComponentValued");
        GameObject c_box = GameObject.FindWithTag("boxComponentValued");

        if(c_vehicle != null)
        {

            vehicle.transform.position = c_vehicle.transform.position;
            vehicle.transform.rotation = c_vehicle.transform.rotation;
        }

        if (c_box != null)
        {

            Rigidbody oldBody =  bx.gameObject.GetComponent<Rigidbody>();

            BoxCollider boxCollider = bx.gameObject.GetComponent<BoxCollider>();


            if (oldBody != null && boxCollider!=null)
            {
                // DestroyImmediate is used instead of Destroy because a deferred removal would
                // leave the old body in place when a new Rigidbody is added below in the same
                // call.
                DestroyImmediate(oldBody);
            }

            Destroy(boxCollider);
            bx.transform.position = c_box.transform.position;


          

            bx.gameObject.AddComponent<BoxCollider>();

            bx.gameObject.AddComponent<Rigidbody>();

        }
        // Returns false, which OnLevelWasLoaded stores in again.
        return false;
    }



}
