using UnityEngine;

public class PartsMissionLogic : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		if(!MissionsScript.PartsMission)
		{
			this.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(false);
			// Update does not run while the object is off, so the part 1 check is repeated by Invoke.
			InvokeRepeating("Update", 0.02f, 0.02f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(MissionPass.Mission3Part1Complete||MissionPass.Mission4Part1Complete||MissionPass.Mission5Part1Complete)
		{
			this.gameObject.SetActive(true);
		}
	
	}
}
