using UnityEngine;

public class triggerDetect : MonoBehaviour {
	public GameObject brains;
	AI br;
	// Use this for initialization
	void Awake(){
		br=brains.GetComponent<AI>();
	}
	/// <summary>
	/// Only objects tagged "car" finish the level.
	/// </summary>
	void OnTriggerEnter(Collider col){

		if(col.gameObject.tag=="car"){
			br.levelComplete();
		}
	}
}
