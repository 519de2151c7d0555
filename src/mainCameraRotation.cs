using UnityEngine;

public class mainCameraRotation : MonoBehaviour {
	Vector3 rot;
	// Use this for initialization
	void Start () {
		rot = new Vector3 (0, 1, 0);
	}
	
	// Update is called once per frame
	void Update () {
		// A fixed step per frame, so the spin rate follows the frame rate.
		transform.RotateAround (rot, .001f);
	}
}
