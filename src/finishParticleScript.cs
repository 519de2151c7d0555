/*
 * x latches true at the first particle hit, and nothing here clears it.
 */
using UnityEngine;

public class finishParticleScript : MonoBehaviour {
	public bool x;

	void OnParticleCollision(GameObject other){
		x = true;
	}

}
