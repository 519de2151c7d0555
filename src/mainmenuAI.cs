/*
 * Restores and changes the menu's controller and sound choices, stored as the "controller" and
 * "aud" preferences that AI reads at level start. Awake shows the icon for the stored controller
 * (0 arrow, 1 gyro, 2 steering) and the tick or cross for sound. selectController and toggleSound
 * change a choice, update the icons and save at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainmenuAI : MonoBehaviour {
	public GameObject playerChoice;
	public Image gyro;
	public Image steer;
	public Image arrow;
	public Image tick;
	public Image cross;
	public int c;
	public int aud;



	// Use this for initialization
	void Awake () {



		// With no stored key, the default 1 is saved but no icon is switched, so the scene's own
		// icon states stay.
		if (PlayerPrefs.HasKey ("controller")) {
			
			c = PlayerPrefs.GetInt ("controller");
			if (c == 0) {
				arrow.gameObject.SetActive (true);
				gyro.gameObject.SetActive (false);
				steer.gameObject.SetActive (false);
			} else if (c == 1) {

				gyro.gameObject.SetActive (true);
				arrow.gameObject.SetActive (false);
				steer.gameObject.SetActive (false);
			} else if (c == 2) {

				steer.gameObject.SetActive (true);
				arrow.gameObject.SetActive (false);
				gyro.gameObject.SetActive (false);
			}
		} else {

			c = 1;
			PlayerPrefs.SetInt ("controller", c);
			PlayerPrefs.Save ();
		}

		if (PlayerPrefs.HasKey ("aud")) {
			
			aud = PlayerPrefs.GetInt ("aud");
			// Values other than 0 or 1 leave audio and icons untouched, and toggleSound then
			// changes nothing.
			if (aud == 1) {
				AudioListener.pause = false;
				tick.gameObject.SetActive(true);
				cross.gameObject.SetActive(false);
				
                
			} else if (aud == 0) {
				AudioListener.pause = true;
				tick.gameObject.SetActive(false);
				cross.gameObject.SetActive(true);
				
				
                
			}
		} else {

			// As with the controller, the default is saved without changing the icons.
			aud = 1;
			PlayerPrefs.SetInt ("aud", aud);
			PlayerPrefs.Save ();
		}



	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void MoreGames(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void EndGame(){
		PlayerPrefs.Save ();
		Application.Quit ();
	}

	public void OptionsButton(){
		playerChoice.SetActive (true);
	}
	public void toggleSound(){

		if (aud == 1) {
			aud = 0;
			AudioListener.pause = true;
			tick.gameObject.SetActive(false);
			cross.gameObject.SetActive(true);
		} else if (aud == 0) {
			aud = 1;
			AudioListener.pause = false;
			tick.gameObject.SetActive(true);
			cross.gameObject.SetActive(false);
		}
		PlayerPrefs.SetInt ("aud", aud);
		PlayerPrefs.Save ();


	}


	/// <summary>
	/// Cycles 0 to 1 to 2, then wraps back to 0.
	/// </summary>
	public void selectController(){
		if (c == 2) {
			c = 0;
		
		} else {
			c++;
		}
		PlayerPrefs.SetInt ("controller", c);
		PlayerPrefs.Save ();


		if (c == 0) {
			arrow.gameObject.SetActive (true);
			gyro.gameObject.SetActive (false);
			steer.gameObject.SetActive (false);
		} else if (c == 1) {

			gyro.gameObject.SetActive (true);
			arrow.gameObject.SetActive (false);
			steer.gameObject.SetActive (false);
		} else if (c == 2) {

			steer.gameObject.SetActive (true);
			arrow.gameObject.SetActive (false);
			gyro.gameObject.SetActive (false);
		}
	}


}
