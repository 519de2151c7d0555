/*
 * Places the saved vehicle at the spawn point for the current mission. Start reads the SelectedCar
 * index, activates only the matching entry of Vehicles and schedules CarFirstPosition. That method
 * copies position and rotation from a Position entry chosen by MissionNoToPlay, the town or forest
 * flag and the part 1 flags set by MissionPass.
 */
using UnityEngine;

public class CarPosition : MonoBehaviour
{

    public GameObject[] Position;
    public GameObject[] Vehicles;

    int VehicleNumber;

    // Use this for initialization
    void Start()
    {
        VehicleNumber = PlayerPrefs.GetInt("SelectedCar", 0);
        // If the saved index is not below Vehicles.Length, no vehicle is activated and no
        // placement is scheduled.
        for (int i = 0; i < Vehicles.Length; i++)
        {
            if (i == VehicleNumber)
            {
                Debug.Log("garvozo" + VehicleNumber);
                Vehicles[i].gameObject.SetActive(true);
                Invoke("CarFirstPosition", 0);
                break;
            }
        }
    }
    

    // Update is called once per frame
    void Update()
    {

    }
    void CarFirstPosition()
    {
        if (Mission2Play.TownMissions)
        {
            // Town missions 1 to 5 map straight to Position[0] to Position[4]; other mission
            // numbers leave the car where it is.
            for (int i = 0; i < 5; i++)
            {

                if (Mission2Play.MissionNoToPlay == i + 1)
                {
                    Vehicles[VehicleNumber].transform.position = Position[i].transform.position;
                    Vehicles[VehicleNumber].transform.rotation = Position[i].transform.rotation;
                }
            }
        }

        else
        {
            // Forest missions 1 to 3 first take Position[0] to Position[2]; the checks below then
            // override mission 3 and place 4 and 5, so forest scenes need at least eight entries.
            for (int i = 0; i < 3; i++)
            {

                if (Mission2Play.MissionNoToPlay == i+1)
                {
                    Vehicles[VehicleNumber].transform.position = Position[i].transform.position;
                    Vehicles[VehicleNumber].transform.rotation = Position[i].transform.rotation;
                }
            }
        
            if (Mission2Play.MissionNoToPlay == 3 && MissionPass.Mission3Part1Complete)
            {
                Vehicles[VehicleNumber].transform.position = Position[3].transform.position;
                Vehicles[VehicleNumber].transform.rotation = Position[3].transform.rotation;
            }
            // For example, forest mission 4 before part 1 uses Position[4], and after part 1
            // Position[5].
            if (Mission2Play.MissionNoToPlay == 4)
            {
                if (MissionPass.Mission4Part1Complete)
                {
                    Vehicles[VehicleNumber].transform.position = Position[5].transform.position;
                    Vehicles[VehicleNumber].transform.rotation = Position[5].transform.rotation;
                }
                else
                {
                    Vehicles[VehicleNumber].transform.position = Position[4].transform.position;
                    Vehicles[VehicleNumber].transform.rotation = Position[4].transform.rotation;
                }
            }
            if (Mission2Play.MissionNoToPlay == 5)
            {
                if (MissionPass.Mission5Part1Complete)
                {
                    Vehicles[VehicleNumber].transform.position = Position[7].transform.position;
                    Vehicles[VehicleNumber].transform.rotation = Position[7].transform.rotation;
                }
                else
                {
                    Vehicles[VehicleNumber].transform.position = Position[6].transform.position;
                    Vehicles[VehicleNumber].transform.rotation = Position[6].transform.rotation;
                }
            }

        }

    }
}
