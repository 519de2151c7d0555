using UnityEngine;

public class CoinsCollection : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider obj)
    {
        // Counts for either setting's car collider. Deactivating the coin means it can be taken
        // only once.
        if (obj.gameObject.tag == "Town Car Collider" || obj.gameObject.tag == "Forest Car Collider")
        {
            
            GameManager.CoinsCounter++;
            gameObject.SetActive(false);
        }
    }
}
