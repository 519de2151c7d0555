/*
 * Ends the game when the number of box-tagged colliders near a marker differs from the expected
 * count. Update picks the expected count from the mission flags each frame, and FixedUpdate checks
 * it only when that count is 5.
 */
using UnityEngine;

public class BoxChecker : MonoBehaviour
{
    public Transform location;
    int NumObjsPlaced;

    // Use this for initialization
    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (MissionsScript.PartsMission)
        {
            if (MissionPass.Mission3Part1Complete || MissionPass.Mission4Part1Complete || MissionPass.Mission5Part1Complete)
            {
                NumObjsPlaced = 5;
            }
            else
            {
                NumObjsPlaced = 0;
            }
        }

        else
        {
            NumObjsPlaced = 5;
        }
    }
    private void FixedUpdate()
    {
       

        if (NumObjsPlaced == 5)
        {
            Collider[] hitColliders = Physics.OverlapSphere(location.position, 2);
            int boxCount = 0;
            foreach (Collider other in hitColliders)
            {
                if (other.gameObject.tag == "box")
                {
                    boxCount++;
                }
            }

            // Any mismatch, fewer or more, sets the shared GameOver flag; with 4 boxes inside the
            // 2-unit radius, 4 != 5 ends the game.
            if (boxCount != NumObjsPlaced)
            {
                Debug.Log(NumObjsPlaced);
                GameManager.GameOver = true;
            }
        }


    }
}
