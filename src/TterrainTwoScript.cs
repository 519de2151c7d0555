using UnityEngine;

public class TterrainTwoScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision col)
    {
        // Reloads the level one second after the box touches this terrain.
        if(col.gameObject.tag=="box")
        {
            Invoke("gameRestart", 1f);
        }
    }

    void gameRestart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

}
