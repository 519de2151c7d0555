/*
 * Finds the object tagged persist, takes its canvas's tenth child as the main panel, and takes
 * that panel's first two children as start and restart buttons. When an object tagged car enters
 * this trigger, it stops panelScript, shows the restart and next-level buttons, and marks the
 * level cleared in persist: scene indices 3 to 9 set l1 to l7.
 */
using UnityEngine;

public class finishLineScript : MonoBehaviour {

	public GameObject mainPanel;
	public GameObject startButton;
	public GameObject restartButton;
	panelScript ps;
	GameObject nextLevel;
	GameObject perst;
	GameObject rcccanvas;
	persist persistComponents;

	// Use this for initialization
	void Start () {
		perst = GameObject.FindWithTag ("persist");
		persistComponents = perst.GetComponent<persist> ();
		rcccanvas = persistComponents.cnvs;
		// The fixed child indices overwrite whatever the public fields held.
		mainPanel = rcccanvas.gameObject.transform.GetChild (9).gameObject;
		startButton = mainPanel.transform.GetChild (0).gameObject;
		restartButton = mainPanel.transform.GetChild (1).gameObject;
		ps = mainPanel.GetComponent<panelScript> ();
	}
	
	// Update is called once per frame
	void Update () {
		nextLevel=mainPanel.transform.GetChild(3).gameObject;
		rcccanvas.SetActive (true);
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "car") {
			mainPanel.SetActive (true);
			panelScript ps1=mainPanel.GetComponent<panelScript>();
			if(ps1!=null){
				ps1.startGame=false;
			}
			// nextLevel stays null until the first Update has run.
			if(nextLevel){
				nextLevel.SetActive(true);
			}
			startButton.SetActive(false);
			restartButton.SetActive(true);
			persist ps2=perst.GetComponent<persist>();
			if(ps2){
				if(Application.loadedLevel==3){
					ps2.l1=true;
				}else if(Application.loadedLevel==4){
					ps2.l2=true;
				}
				else if(Application.loadedLevel==5){
				   ps2.l3=true;
				}
				else if(Application.loadedLevel==6){
				   ps2.l4=true;
			    }else if(Application.loadedLevel==7){
				   ps2.l5=true;
			    }else if(Application.loadedLevel==8){
				   ps2.l6=true;
			    }else if(Application.loadedLevel==9){
				   ps2.l7=true;
			    }
			}
	    }
	}

}
