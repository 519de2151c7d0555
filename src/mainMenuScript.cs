using UnityEngine;


public class mainMenuScript : MonoBehaviour
{
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject b4;
	public GameObject b5;
	public GameObject b6;
	public GameObject b7;
	persist p;

	// Use this for initialization
	void Start () {
		// Without an object tagged "persist", p stays null and Update does nothing.
		GameObject perst = GameObject.FindWithTag ("persist");
		if (perst) {
			p=perst.GetComponent<persist>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (p) {
		}
	}
}
