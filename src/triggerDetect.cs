/*
 * Entry of a collider tagged car calls levelComplete on brains' AI component.
 */
using UnityEngine;

public class triggerDetect : MonoBehaviour {
	public GameObject brains;
	AI ai;
	// Use this for initialization
	void Awake(){
		ai=brains.GetComponent<AI>();
	}
	void OnTriggerEnter(Collider col){

		if(col.gameObject.tag=="car"){
			ai.levelComplete();
		}
	}
}
