/*
 * Sets up the main menu: it resets the time scale, preloads an ad, shows ads on request and shows
 * a loading image while a scene loads by index.
 */
using UnityEngine;

public class menuScript : MonoBehaviour {
	public GameObject loadingImage;
	void Awake(){
		Time.timeScale = 1;
		AdmobAd.Instance().LoadInterstitialAd(true);
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("Main Menu");
		}
	}

	public void showIntestitial(){
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	public void LoadScene(int level){
		loadingImage.SetActive (true);
		Application.LoadLevel (level);
	}
}
