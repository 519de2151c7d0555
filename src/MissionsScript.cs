/*
 * Reads saved progress for two mission groups, unlocks the matching level buttons, and records
 * which group and mission to play in Mission2Play when a button is pressed before loading scene
 * index 2. PartsMission is a static flag shared with other scripts. Start clears it and the forest
 * handler sets it for missions 3 to 5, so it reflects only the latest choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsScript : MonoBehaviour {

	public Button[] TownMissionButton;
	public Button[] ForestMissionButton;
	/// <summary>
	/// Saved progress for each group, read from PlayerPrefs in Start under the two key fields
	/// below; it is zero when nothing has been stored yet.
	/// </summary>
	public static int TownMissionCount;
	public static int ForestMissionCount;
	public static string TownMissionCountkey="TownMissionNo";
	public static string ForestMissionCountkey="ForestMissionNo";
	public GameObject LoadImage;
	public static bool PartsMission=false;


	void Start () 
	{
		PartsMission=false;
		TownMissionCount    = PlayerPrefs.GetInt(TownMissionCountkey,0);
		Debug.Log(TownMissionCount);
		ForestMissionCount    = PlayerPrefs.GetInt(ForestMissionCountkey,0);

		// Unlocks buttons 0 through the saved count inclusive, capped at five by the i<5 check. A
		// count of 2 enables buttons 0, 1 and 2, and a count of 7 enables only the first five.
		for(int i=0;i<=TownMissionCount;i++)
		{
			if(i<5)
				TownMissionButton[i].interactable=true;
		}
		for(int i=0;i<=ForestMissionCount;i++)
		{
			if(i<5)
				ForestMissionButton[i].interactable=true;
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void TownMission(Button btn)
	{
		Mission2Play.TownMissions=true;
		// The pressed button is matched by its GameObject name, so a name other than Mission1 to
		// Mission5 loads nothing.
		if(btn.gameObject.name=="Mission1")
		{
			Mission2Play.MissionNoToPlay=1;
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(2);
		}
		if(btn.gameObject.name=="Mission2")
		{
			Mission2Play.MissionNoToPlay=2;
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(2);
		}
		if(btn.gameObject.name=="Mission3")
		{
			Mission2Play.MissionNoToPlay=3;
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(2);
		}	
		if(btn.gameObject.name=="Mission4")
		{
			Mission2Play.MissionNoToPlay=4;
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(2);
		}
		if(btn.gameObject.name=="Mission5")
		{
			Mission2Play.MissionNoToPlay=5;
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(2);
		}
	}
	public void ForrestMission(Button btn)
	{
		Mission2Play.TownMissions=false;
		if(btn.gameObject.name=="Mission1")
		{
			Mission2Play.MissionNoToPlay=1;
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(2);
		}
		if(btn.gameObject.name=="Mission2")
		{
			Mission2Play.MissionNoToPlay=2;
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(2);
		}
		if(btn.gameObject.name=="Mission3")
		{   
			PartsMission=true;
			Mission2Play.MissionNoToPlay=3;
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(2);
		}	
		if(btn.gameObject.name=="Mission4")
		{   
			PartsMission=true;
			Mission2Play.MissionNoToPlay=4;
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(2);
		}
		if(btn.gameObject.name=="Mission5")
		{
			PartsMission=true;
			Mission2Play.MissionNoToPlay=5;
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(2);
		}
	}

}
