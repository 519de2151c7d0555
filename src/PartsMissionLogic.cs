using UnityEngine;

public class PartsMissionLogic : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		if(!MissionsScript.PartsMission)
		{
			this.gameObject.SetActive(true);
		}
		else
			this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(MissionPass.Mission3Part1Complete||MissionPass.Mission4Part1Complete||MissionPass.Mission5Part1Complete)
		{
			this.gameObject.SetActive(true);
		}
	
	}
}
