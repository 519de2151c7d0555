// Stand-in for the car controller plug-in's RCCCarControllerV2: the switches the scripts set and
// ResetCar. It drives nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public bool mobileController;
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;

    /// <summary>Stops the car's Rigidbody.</summary>
    public void ResetCar()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body) body.velocity = new Vector3(0, 0, 0);
    }
}
