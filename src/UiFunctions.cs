/*
 * Drives the menu screens: two methods show the loading image and load scene index 1 or 0, and the
 * selection methods switch between a mode panel and a levels panel by changing which clip each
 * panel's Animation plays. Town and forest selection differ only in which level group is active.
 * BackToLevelMode plays the reverse clips and brings back the main menu button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiFunctions : MonoBehaviour {

    public AnimationClip LevelsLoaded;
    public AnimationClip LevelsRemove;
    public AnimationClip LevelsModeLoaded;
    public AnimationClip LevelsModeRemove;
    public GameObject Levels;
    public GameObject LevelsMode;
    public GameObject TownLevels;
    public GameObject ForestLevels;
    public GameObject LoadImage;

    Animation LevelsAnim;
    Animation LevelsModeAnim;
	public Button LevelsModeBtn;
	public Button MainMenuBtn;

	// Use this for initialization
	void Start () {
        // The Animation components are cached here, so the selection methods work only after Start
        // has run.
        LevelsAnim      = Levels.GetComponent<Animation>();
        LevelsModeAnim  = LevelsMode.GetComponent<Animation>();
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	 public void LevelMenu()
	{
		LoadImage.gameObject.SetActive(true);
        Application.LoadLevel(1);
	}
	public void MainMenu()
	{
		LoadImage.gameObject.SetActive(true);
        Application.LoadLevel(0);
	}
	public void TownMissionSelection()
    {      

        TownLevels.gameObject.SetActive(true);
        ForestLevels.gameObject.SetActive(false);
		LevelsModeBtn.gameObject.SetActive(true);
		MainMenuBtn.gameObject.SetActive(false);
		
        // Setting clip before Play lets one Animation component play different clips: here the
        // mode panel plays its remove clip while the levels panel plays its loaded clip.
        LevelsModeAnim.clip = LevelsModeRemove;
        LevelsModeAnim.Play();

        LevelsAnim.clip = LevelsLoaded;
        LevelsAnim.Play();
    }
	 public void ForestMissionSelection()
    {
        TownLevels.gameObject.SetActive(false);
        ForestLevels.gameObject.SetActive(true);
		LevelsModeBtn.gameObject.SetActive(true);
		MainMenuBtn.gameObject.SetActive(false);
		

        LevelsModeAnim.clip = LevelsModeRemove;
        LevelsModeAnim.Play();
        LevelsAnim.clip = LevelsLoaded;
        LevelsAnim.Play();

    }
	 public void BackToLevelMode()
    {
        LevelsAnim.clip = LevelsRemove;
        LevelsAnim.Play();

        LevelsModeAnim.clip = LevelsModeLoaded;
        LevelsModeAnim.Play();
		LevelsModeBtn.gameObject.SetActive(false);
		MainMenuBtn.gameObject.SetActive(true);
    }

}
