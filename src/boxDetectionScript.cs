/*
 * Runs a timed round driven by a panelScript flag. Each frame it copies panelScript.startGame into
 * sg. While sg is true, it shows its first two children, hands the truck control and counts down
 * from timerCount into a text. When the time runs out, it opens the main panel with its second
 * child shown and clears both flags. While sg is false, the truck's velocity is zeroed every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class boxDetectionScript : MonoBehaviour {

	public GameObject truck;
	RCCCarControllerV2 carbrains;
	public GameObject mainGamePanel;
	public GameObject suddendeath;
	public bool sg;
    public float counter;
	public string suddenDeath;
	public Text t1;
	public float timerCount=60;

	// Use this for initialization
	void Start () {
		carbrains = truck.GetComponent<RCCCarControllerV2>();
		sg = false;
		counter = 0;
		suddenDeath = "";
		t1 = suddendeath.GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Mathf.Abs (Input.GetAxis ("Horizontal")) >= 1 || Mathf.Abs (Input.GetAxis ("Vertical")) >= 1) {
			carbrains.mobileController = false;
		}
		panelScript ps1 = mainGamePanel.GetComponent<panelScript>();
		if (ps1 != null) {
			sg = ps1.startGame;
		}
		if (sg) {
			GameObject g1 = transform.GetChild (0).gameObject;
			GameObject g2 = transform.GetChild (1).gameObject;
			if (g1 && g2) {
				g1.SetActive (true);
				g2.SetActive (true);
			}
			carbrains.canControl = true;
			counter += Time.deltaTime;
			// Truncation ends the round a second early: with timerCount 60 and counter 59.2,
			// (int)0.8 is 0.
			int secondsLeft = (int)(timerCount - counter);
			suddenDeath = secondsLeft.ToString ();
			suddendeath.SetActive (true);
			if (secondsLeft <= 0) {
				mainGamePanel.SetActive (true);
				GameObject d1 = mainGamePanel.transform.GetChild (0).gameObject;
				GameObject d2 = mainGamePanel.transform.GetChild (1).gameObject;
				if (d1 && d2) {
					d1.SetActive (false);
					d2.SetActive (true);
				}
				sg = false;
				ps1.startGame = false;
			}
			if (t1 != null) {
				t1.text = suddenDeath;
			}
		} else {
			Rigidbody truckBody = truck.GetComponent<Rigidbody> ();
			truckBody.velocity=new Vector3(0,0,0);
		}

	}

	/// <summary>
	/// Toggles the main panel. On opening, the title of its first child changes to "Resume Game".
	/// </summary>
	public void menuActivation(){
		Transform startPart = mainGamePanel.transform.GetChild (0);
		Transform title = startPart.GetChild (0);
		if (mainGamePanel.active) {
			mainGamePanel.SetActive (false);
		} else {
			mainGamePanel.SetActive (true);
			Text t=title.gameObject.GetComponent<Text> ();
			t.text="Resume Game";
		}
	}

	void gameRestart(){
		Application.LoadLevel (Application.loadedLevel);
	}
}
