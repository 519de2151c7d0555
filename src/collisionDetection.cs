using UnityEngine;

public class collisionDetection : MonoBehaviour {
	AI ps;
	public GameObject brains;
	// Use this for initialization
	void Awake () {
		ps = brains.GetComponent<AI> ();
	}
	
	/// <summary>
	/// Every contact with an object tagged "ground" calls gameOver again.
	/// </summary>
	void OnCollisionEnter (Collision col) {
		if (col.gameObject.tag == "ground") {
			ps.gameOver();
		}
	}
}
