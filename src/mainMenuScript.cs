using UnityEngine;
using UnityEngine.UI;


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
		// Each level cleared in this run (persist.l1 to l6) unlocks the next button; b1 keeps the
		// scene's state, and buttons are only ever enabled.
		if (p) {
			if (p.l1) {
				b2.GetComponent<Button> ().interactable = true;
			}
			if (p.l2) {
				b3.GetComponent<Button> ().interactable = true;
			}
			if (p.l3) {
				b4.GetComponent<Button> ().interactable = true;
			}
			if (p.l4) {
				b5.GetComponent<Button> ().interactable = true;
			}
			if (p.l5) {
				b6.GetComponent<Button> ().interactable = true;
			}
			if (p.l6) {
				b7.GetComponent<Button> ().interactable = true;
			}
		}
	}
}
