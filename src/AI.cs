/*
 * Runs one truck level with two loose boxes: a level button picks the level, startGame places the
 * truck at that level's spawn point and starts a countdown, and the level ends on the game-over or
 * level-complete panel. The bool sg is the running flag. Update counts down and shows the driving
 * canvas only while it is true. Pausing, game over and level complete all go through completion,
 * which freezes the truck and both boxes by making their rigidbodies kinematic, and continueBtn or
 * startGame undoes that. The stored "controller" preference decides the steering mode each time a
 * level starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AI : MonoBehaviour {

	public GameObject carCamera;
	public GameObject starting;
	public GameObject boxes;
	public GameObject timer;
	public GameObject car;
	public GameObject rccCnvs;
	public GameObject l1;
	public GameObject l2;
	public GameObject l3;
	public GameObject l4;
	public GameObject l5;
	public GameObject extra;	
	public GameObject loadingImg;
	public GameObject loadingImg2;
	public GameObject gameOverPanel;
	public GameObject levelCompletePanel;
	public GameObject rateUspanel;
	public GameObject instPanel;
	public GameObject exitpanel;

	/// <summary>
	/// True while a level is being driven; pause and completion clear it, and startGame and
	/// continueBtn set it.
	/// </summary>
	public bool sg;

	public int counter;
	public int scoreCount;
	/// <summary>
	/// Level number from the level button; only 1 to 5 get a spawn point and a level label.
	/// </summary>
	public int lvl;
	/// <summary>
	/// Steering choice: 1 means accelerometer, 2 means steering wheel, and any other value means
	/// neither.
	/// </summary>
	public int cntlr;
	/// <summary>
	/// Replaced by 75 or 90 in startGame before every run.
	/// </summary>
	public int timerCount=60;
	


	/// <summary>
	/// Label of the completed level across both chapter scenes, set in levelComplete.
	/// </summary>
	public string lvel = "";

	Text display;
	Rigidbody carBody;
	RCCCarControllerV2 carScript;
	retainInformation rtInfo;
	Canvas drivingCanvas;
	truckMaxSpeedControl trSpeed;

	/// <summary>
	/// Seconds driven since startGame; only Update advances it, and only while sg is true.
	/// </summary>
	float elapsed;
			
	void Awake () {
		AdmobAd.Instance ().LoadInterstitialAd (true);
		if (Application.loadedLevel == 1) {
			if (GoogleAnalytics.instance) {
				GoogleAnalytics.instance.LogScreen ("chapter 1");
			}
		} else if (Application.loadedLevel == 2) {
			if (GoogleAnalytics.instance) {
				GoogleAnalytics.instance.LogScreen ("chapter 2");
			}
		}
		// When the key is missing, 1 is stored but cntlr stays 0 until startGame reads the key
		// back.
		if (PlayerPrefs.HasKey ("controller")) {		
				cntlr = PlayerPrefs.GetInt ("controller");		
		} else {
			PlayerPrefs.SetInt("controller",1);
		}

		display = timer.GetComponent<Text>();
		carScript=car.GetComponent<RCCCarControllerV2>();
		rtInfo=extra.GetComponent<retainInformation>();
		drivingCanvas = rccCnvs.GetComponent<Canvas> ();
		// Kept hidden until a level starts; Update also hides it whenever sg is false.
		drivingCanvas.enabled = false;
		trSpeed = car.GetComponent<truckMaxSpeedControl>();
	}

	void Start () {
		// carBody is taken here, after Awake, so the later uses check it for null.
		carBody=car.GetComponent<Rigidbody>();
		loadingImg.SetActive (true);
		StartCoroutine (delay());
	}

	IEnumerator delay(){
		yield return new WaitForSeconds (1);
		loadingImg.SetActive (false);
	}



	/// <summary>
	/// lvl must be set before startGame, which reads it for speed, time limit and spawn point.
	/// </summary>
	public void allButtons(int level){
		lvl = level;
		showInterstitia ();
		starting.gameObject.SetActive (false);
		carCamera.gameObject.SetActive (true);
		startGame ();

	}
	public void startGame(){
		 
		// The boxes go back to fixed local spots before their rigidbodies are unfrozen below.
		boxes.transform.GetChild (0).localPosition = new Vector3 (0, 1, 0);
		boxes.transform.GetChild (1).localPosition = new Vector3 (-.67f, 1, -2.49f);
	
	    rateUspanel.SetActive (false);
		drivingCanvas.enabled = true;
		rccCnvs.SetActive (true);

		sg = true;
		// The truck stays inactive while it is reset and moved, and is re-enabled after
		// assignPosition.
		car.SetActive (false);
		carScript.ResetCar ();
		Rigidbody b1=boxes.transform.GetChild(0).GetComponent<Rigidbody>();
		Rigidbody b2=boxes.transform.GetChild(1).GetComponent<Rigidbody>();
		b1.isKinematic = false;
		b2.isKinematic = false;
		
		
      // Levels 1 and 2 set kp to 11; later levels set it to 15.
      if(lvl<=2){
			trSpeed.kp=11;
		}
		else{
		  trSpeed.kp=15;
		}

		// Levels 1 to 3 get 75 seconds and later levels get 90. Zeroing elapsed restarts the
		// countdown.
		if (lvl <= 3) {
			timerCount=75;
		} else {
			timerCount=90;
		}

		elapsed = 0;

		timer.SetActive (true);
		carScript.canControl = true;

		// The stored value is written back unchanged, except that anything other than 1 or 2 is
		// stored as 0.
		if(PlayerPrefs.HasKey("controller")){		
			cntlr=PlayerPrefs.GetInt("controller");
			if(cntlr==1){
		       carScript.useAccelerometerForSteer=true;
			   carScript.steeringWheelControl=false;
				PlayerPrefs.SetInt("controller",1);
				PlayerPrefs.Save();
		    }
			else if(cntlr==2){
				carScript.useAccelerometerForSteer=false;
				carScript.steeringWheelControl=true;
				PlayerPrefs.SetInt("controller",2);
				PlayerPrefs.Save();
			}
			else{
				carScript.steeringWheelControl=false;
				carScript.useAccelerometerForSteer=false;
				PlayerPrefs.SetInt("controller",0);
				PlayerPrefs.Save();
			}
		}	
		assignPosition(lvl);
		if(carBody!=null){
			carBody.isKinematic=false;
		}
		
		car.SetActive (true);
		// Level 1 starts paused behind the instruction panel; the pause goes through completion,
		// so an ad is also queued a second later.
		if (lvl == 1) {
			pauseButtonFunction();
			instPanel.SetActive(true);
		}
		
	}
	/// <summary>
	/// Restarts at once, with no ad or loading image, unlike restartGameBbutton.
	/// </summary>
	public void restartGame(){
		startGame ();
	}

	/// <summary>
	/// Turns the wheel off and shows the loading image and an ad, then restarts one second later in
	/// delayRestart.
	/// </summary>
	public void restartGameBbutton(){
		if(cntlr==2){
			carScript.steeringWheelControl=false;
		}
		loadingImg2.SetActive (true);
		showInterstitia ();
		StartCoroutine (delayRestart());
	}

	IEnumerator delayRestart(){
		yield return new WaitForSeconds (1);
		startGame ();
		loadingImg2.SetActive (false);
	}

	public void selectLevel(){
		starting.gameObject.SetActive (true);
		carCamera.gameObject.SetActive (false);

		if(cntlr==2){
			carScript.steeringWheelControl=false;
		}
		showInterstitia ();
	}

	public void RateUs(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.trucksimulator");
		// After this, levelComplete no longer opens the rate panel.
		rtInfo.likeUsRateUs = false;
	}

	public void ExitPanel(){
		Application.Quit ();
	}

	/// <summary>
	/// With sg false, the next Update hides the driving canvas.
	/// </summary>
	public void pauseButtonFunction(){
		sg = false;
		timer.SetActive (false);
		completion ();
	}

	/// <summary>
	/// Reverses completion. Only the wheel flag needs restoring, because completion leaves the
	/// accelerometer flag alone.
	/// </summary>
	public void continueBtn(){
		sg = true;
		timer.SetActive (true);
		drivingCanvas.enabled = true;
		if(carBody!=null){
			carBody.isKinematic=false;
		}
		Rigidbody b1=boxes.transform.GetChild(0).GetComponent<Rigidbody>();
		Rigidbody b2=boxes.transform.GetChild(1).GetComponent<Rigidbody>();
		b1.isKinematic = false;
		b2.isKinematic = false;
		carScript.canControl = true;
		if (cntlr == 2) {
			carScript.steeringWheelControl=true;
		}
	}
	public void backButton(){
		showInterstitia ();
		Application.LoadLevel (0);
	}
	public void showInterstitia(){
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	/// <summary>
	/// Shared by pause, game over and level complete; it freezes everything and shows an ad one
	/// second later.
	/// </summary>
	void completion(){
		carScript.canControl = false;
		Rigidbody b1=boxes.transform.GetChild(0).GetComponent<Rigidbody>();
		Rigidbody b2=boxes.transform.GetChild(1).GetComponent<Rigidbody>();
		b1.isKinematic = true;
		b2.isKinematic = true;

		if(carBody!=null){
			carBody.isKinematic=true;
		}
		sg = false;
		if (cntlr == 2) {
			carScript.steeringWheelControl=false;
		}
		StartCoroutine (addDelay());
	}

	IEnumerator addDelay(){
		yield return new WaitForSeconds (1);
		showInterstitia ();
	}
	/// <summary>
	/// Called by Update when time runs out and by collisionDetection on ground contact.
	/// </summary>
	public void gameOver(){
		completion ();
        gameOverPanel.SetActive (true);
	}

	public void levelComplete(){
		completion ();
		// Chapter scene 1 gives "1" to "5" and scene 2 gives "6" to "10". For example, lvl 3 in
		// scene 2 gives "8".
		if (lvl == 1) {
			if (Application.loadedLevel == 1) {
				lvel = "1";
			} else if (Application.loadedLevel == 2) {
				lvel = "6";
			}
		} else if (lvl == 2) {
			if (Application.loadedLevel == 1) {
				lvel = "2";
			} else if (Application.loadedLevel == 2) {
				lvel = "7";
			}
		} else if (lvl == 3) {
			if (Application.loadedLevel == 1) {
				lvel = "3";
			} else if (Application.loadedLevel == 2) {
				lvel = "8";
			}  
		} else if (lvl == 4) {
			if (Application.loadedLevel == 1) {
				lvel = "4";
			} else if (Application.loadedLevel == 2) {
				lvel = "9";
			} 
		} else if (lvl == 5) {
			if (Application.loadedLevel == 1) {
				lvel = "5";
			} else if (Application.loadedLevel == 2) {
				lvel = "10";
			}
		} else {
			lvel = "";
		}
		rtInfo.controlLevelButtonEnabling ();
		levelCompletePanel.SetActive (true);
		if (rtInfo.likeUsRateUs) {
			rateUspanel.SetActive (true);
		}

	}

	/// <summary>
	/// Child 0 of each level object gives the spawn pose, and child 1 is switched on. Clearing all
	/// five first leaves only the chosen level's child 1 active. A level outside 1 to 5 leaves the
	/// truck where it was.
	/// </summary>
	void assignPosition(int level){
		deassignPosition();
		if(level==1){
			car.transform.rotation=l1.transform.GetChild(0).rotation;
		    car.transform.position=l1.transform.GetChild(0).position;
			l1.transform.GetChild(1).gameObject.SetActive(true);
		}if(level==2){
			car.transform.position=l2.transform.GetChild(0).position;
			car.transform.rotation=l2.transform.GetChild(0).rotation;
			l2.transform.GetChild(1).gameObject.SetActive(true);
		}if(level==3){
			car.transform.position=l3.transform.GetChild(0).position;
			car.transform.rotation=l3.transform.GetChild(0).rotation;
			l3.transform.GetChild(1).gameObject.SetActive(true);
		}if(level==4){
			car.transform.position=l4.transform.GetChild(0).position;
			car.transform.rotation=l4.transform.GetChild(0).rotation;
			l4.transform.GetChild(1).gameObject.SetActive(true);
		}if(level==5){
			car.transform.position=l5.transform.GetChild(0).position;
			car.transform.rotation=l5.transform.GetChild(0).rotation;
			l5.transform.GetChild(1).gameObject.SetActive(true);
		}
	}

	void deassignPosition(){
		l1.transform.GetChild(1).gameObject.SetActive(false);
		l2.transform.GetChild(1).gameObject.SetActive(false);
		l3.transform.GetChild(1).gameObject.SetActive(false);
		l4.transform.GetChild(1).gameObject.SetActive(false);
		l5.transform.GetChild(1).gameObject.SetActive(false);
	}

	void Update(){
		if (Input.GetKey (KeyCode.Escape)) {
			exitpanel.SetActive (true);
		}
		if (sg) {
			rccCnvs.SetActive (true);
			drivingCanvas.enabled = true;
			// A full-strength keyboard or axis input turns mobileController off, and nothing here
			// turns it back on.
			if (Mathf.Abs (Input.GetAxis ("Horizontal")) >= 1 || Mathf.Abs (Input.GetAxis ("Vertical")) >= 1) {
				carScript.mobileController = false;
			}
			elapsed += Time.deltaTime;
			// The cast truncates toward zero, so 0 shows for two seconds. With timerCount 75, elapsed
			// times of 74.2 and 75.8 both give 0, and gameOver fires only once elapsed passes 76.
			counter = (int)(timerCount - elapsed);
			if (counter >= 0) {
				display.text = counter.ToString();
			} else {
				// completion clears sg, so the next frame skips this branch and the timer does not
				// call gameOver again.
				gameOver ();
			}
		} else {
			drivingCanvas.enabled = false;
		}
	}
}
