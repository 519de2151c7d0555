/*
 * Keeps level-unlock counts in PlayerPrefs under keys levels0 to levels9 and enables five level
 * buttons from them. Start locks b2 to b5, loads or creates the counts and unlocks buttons via
 * startingLevelButtonActivation. controlLevelButtonEnabling raises the count for the level named
 * by the AI component's lvel and unlocks the next button. Both set likeUsRateUs when a count
 * reaches a multiple of 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class retainInformation : MonoBehaviour {

	public int score;
	public GameObject b1,b2,b3,b4,b5;
	public bool likeUsRateUs;
	/// <summary>
	/// Completion count per level, ten entries; scene 1 uses indexes 0 to 3 and scene 2 uses 5 to
	/// 8.
	/// </summary>
	public int[] levelrecord;

	AI ai;
	// Use this for initialization
	void Awake() {
		levelrecord = new int[10];

	}

	void Start () {

		b2.GetComponent<Button>().interactable=false;
		b3.GetComponent<Button>().interactable=false;
		b4.GetComponent<Button>().interactable=false;
		b5.GetComponent<Button>().interactable=false;
		// Existence of levels1 is taken as all ten keys being saved; otherwise all are written as
		// 0.
		if(PlayerPrefs.HasKey("levels"+1)){
			for (int i = 0; i < levelrecord.Length; i++) {
			
				levelrecord[i]=PlayerPrefs.GetInt("levels"+i);
			}
			startingLevelButtonActivation();

		}
		else {
			
			for (int i = 0; i < levelrecord.Length; i++) {
				PlayerPrefs.SetInt("levels"+i,0);
				levelrecord[i]=0;
			}
		}
		// b1 is always open, whichever branch ran.
		b1.GetComponent<Button>().interactable=true;
	

		likeUsRateUs=false;
	}

	// Update is called once per frame
	void Update () {

	}
	//level management

	public void controlLevelButtonEnabling(){
		// The AI component is looked up on the object tagged brains at each call.
		ai=GameObject.FindWithTag("brains").GetComponent<AI>();
		GameObject scr=GameObject.FindWithTag("score");
		if(ai){
			// In scene 1, lvel 1 to 4 raise levels0 to levels3 and unlock b2 to b5; in scene 2,
			// lvel 6 to 9 raise levels5 to levels8 the same way. Other values change no count.
			if(ai.lvel=="1" && Application.loadedLevel==1){
				PlayerPrefs.SetInt("levels"+0,PlayerPrefs.GetInt("levels"+0)+1);
				levelrecord[0]=PlayerPrefs.GetInt("levels"+0);
				if(levelrecord[0]>0){
					b2.GetComponent<Button>().interactable=true;
				}
				else {
					b2.GetComponent<Button>().interactable=false;
				}
				// Save writes the changed prefs to disk at once instead of waiting for a normal
				// quit.
				PlayerPrefs.Save();
			}
			if(ai.lvel=="2" && Application.loadedLevel==1){
				// For example, a first win of lvel 2 in scene 1 turns levels1 from 0 to 1, which
				// unlocks b3.
				PlayerPrefs.SetInt("levels"+1,PlayerPrefs.GetInt("levels"+1)+1);
				levelrecord[1]=PlayerPrefs.GetInt("levels"+1);
				if(levelrecord[1]>0){
					b3.GetComponent<Button>().interactable=true;
				}
				else {
					b3.GetComponent<Button>().interactable=false;
				}
				PlayerPrefs.Save();
			}
			if(ai.lvel=="3" && Application.loadedLevel==1){
				PlayerPrefs.SetInt("levels"+2,PlayerPrefs.GetInt("levels"+2)+1);
				levelrecord[2]=PlayerPrefs.GetInt("levels"+2);
				if(levelrecord[2]>0){
					b4.GetComponent<Button>().interactable=true;
				}
				else {
					b4.GetComponent<Button>().interactable=false;
				}
				PlayerPrefs.Save();
			}
			if(ai.lvel=="4" && Application.loadedLevel==1){
				PlayerPrefs.SetInt("levels"+3,PlayerPrefs.GetInt("levels"+3)+1);
				levelrecord[3]=PlayerPrefs.GetInt("levels"+3);
				if(levelrecord[3]>0){
					b5.GetComponent<Button>().interactable=true;
				}
				else {
					b5.GetComponent<Button>().interactable=false;
				}
				PlayerPrefs.Save();
			}

			if(ai.lvel=="6" && Application.loadedLevel==2){
				PlayerPrefs.SetInt("levels"+5,PlayerPrefs.GetInt("levels"+5)+1);
				levelrecord[5]=PlayerPrefs.GetInt("levels"+5);
				if(levelrecord[5]>0){
					b2.GetComponent<Button>().interactable=true;
				}
				else {
					b2.GetComponent<Button>().interactable=false;
				}
				PlayerPrefs.Save();
			}
			if(ai.lvel=="7" && Application.loadedLevel==2){
				PlayerPrefs.SetInt("levels"+6,PlayerPrefs.GetInt("levels"+6)+1);
				levelrecord[6]=PlayerPrefs.GetInt("levels"+6);
				if(levelrecord[6]>0){
					b3.GetComponent<Button>().interactable=true;
				}
				else {
					b3.GetComponent<Button>().interactable=false;
				}
				PlayerPrefs.Save();
			}
			if(ai.lvel=="8" && Application.loadedLevel==2){
				PlayerPrefs.SetInt("levels"+7,PlayerPrefs.GetInt("levels"+7)+1);
				levelrecord[7]=PlayerPrefs.GetInt("levels"+7);
				if(levelrecord[7]>0){
					b4.GetComponent<Button>().interactable=true;
				}
				else {
					b4.GetComponent<Button>().interactable=false;
				}
				PlayerPrefs.Save();
			}
			if(ai.lvel=="9" && Application.loadedLevel==2){
				PlayerPrefs.SetInt("levels"+8,PlayerPrefs.GetInt("levels"+8)+1);
				levelrecord[8]=PlayerPrefs.GetInt("levels"+8);
				if(levelrecord[8]>0){
					b5.GetComponent<Button>().interactable=true;
				}
				else {
					b5.GetComponent<Button>().interactable=false;
				}
				PlayerPrefs.Save();
			}
	
			// The score is taken from the AI component and shown in the object tagged score if one
			// exists.
			score=ai.scoreCount;
			if(scr){
				scr.GetComponent<Text>().text=score.ToString();
			}

			//Like us-rate us implementation
			for (int i = 0; i < levelrecord.Length; i++) {
				// Any count that is a nonzero multiple of 4, such as 4 or 8, sets the flag;
				// nothing in this method clears it once set.
				if(levelrecord[i]%4==0 && levelrecord[i]!=0){
				
					likeUsRateUs=true;
				}
				
			}

		}
	}

	public void startingLevelButtonActivation(){
		
		// Only buttons whose count is above 0 are opened; none are locked here, so Start's locking
		// still holds for the rest.
		if(Application.loadedLevel==1){
			if(levelrecord[0]>0){
					b2.GetComponent<Button>().interactable=true;
			}
			if(levelrecord[1]>0){
					b3.GetComponent<Button>().interactable=true;

			}
			if(levelrecord[2]>0){
					b4.GetComponent<Button>().interactable=true;
			}
			if(levelrecord[3]>0){
					b5.GetComponent<Button>().interactable=true;

			}
		}
		if(Application.loadedLevel==2){
			if(levelrecord[5]>0){
					b2.GetComponent<Button>().interactable=true;
			}
			if(levelrecord[6]>0){
					b3.GetComponent<Button>().interactable=true;
			}
			if(levelrecord[7]>0){
					b4.GetComponent<Button>().interactable=true;
			}
			if(levelrecord[8]>0){
					b5.GetComponent<Button>().interactable=true;
			}
		}
		
		//Like us-rate us implementation
		for (int i = 0; i < levelrecord.Length; i++) {
			if(levelrecord[i]%4==0 && levelrecord[i]!=0){
				
				likeUsRateUs=true;
			}
			
		}
	}

}
