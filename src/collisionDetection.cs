/*
 * Ends the level through AI.gameOver whenever this object touches something tagged ground.
 */
using UnityEngine;

public class collisionDetection : MonoBehaviour {
	AI ai;
	public GameObject brains;
	// Use this for initialization
	void Awake () {
		ai = brains.GetComponent<AI> ();
	}
	
	void OnCollisionEnter (Collision col) {
		if (col.gameObject.tag == "ground") {
			ai.gameOver();
		}
	}
}
