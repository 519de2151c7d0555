// Chapter mode: the main menu and chapter scenes as the example builds them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChapterTests : HostTest
{
    /// <summary>
    /// An untagged collider that is neither the truck nor ground. Tests pass it where the scripts
    /// must ignore it.
    /// </summary>
    readonly Collider rock;

    public ChapterTests() => rock = new GameObject("Rock").AddComponent<BoxCollider>();

    /// <summary>
    /// Loads the build index first, so loadedLevel names the chapter and the old scene roots are
    /// gone. It then builds the chapter, lets one frame run Start, and taps the level button.
    /// </summary>
    static ChapterScene Chapter(int level, int scene = 1)
    {
        Application.LoadLevel(scene);
        var chapter = new ChapterScene();
        Frame();
        chapter.ai.allButtons(level);
        return chapter;
    }

    static string Timer(ChapterScene c) => c.timer.GetComponent<Text>().text;
    static RCCCarControllerV2 Car(ChapterScene c) => c.truck.GetComponent<RCCCarControllerV2>();
    /// <summary>
    /// Sends the truck's BoxCollider, as if the truck drove into the finish trigger.
    /// </summary>
    static void Finish(ChapterScene c) => c.finish.SendMessage("OnTriggerEnter", c.truck.GetComponent<Collider>());

    [Fact]
    public void MainMenuOptions_StoreDefaults_SaveTaps_AndAreRestored()
    {
        var menu = new MainMenuScene();
        // Building the menu alone stores the defaults: controller 1 and aud 1.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("controller"), PlayerPrefs.GetInt("aud")));
        menu.menuOptions.selectController();
        menu.menuOptions.toggleSound();
        // Reloading scene 0 destroys the first menu but keeps PlayerPrefs. Clearing pause lets the
        // next menu prove that it restores the muted state from aud 0.
        Application.LoadLevel(0);
        AudioListener.pause = false;
        menu = new MainMenuScene();
        Assert.Equal((2, 0), (PlayerPrefs.GetInt("controller"), PlayerPrefs.GetInt("aud")));
        Assert.True(menu.steer.gameObject.activeSelf && !menu.gyro.gameObject.activeSelf && !menu.arrow.gameObject.activeSelf);
        Assert.True(AudioListener.pause && menu.cross.gameObject.activeSelf && !menu.tick.gameObject.activeSelf);
        // The first tap took controller from 1 to 2. This one takes it from 2 to 0, which shows
        // the arrows icon.
        menu.menuOptions.selectController();
        Assert.True(menu.arrow.gameObject.activeSelf && !menu.steer.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("controller"));
        menu.menuOptions.OptionsButton();
        Assert.True(menu.options.activeSelf);
        string log = Output(() => { menu.menuOptions.MoreGames(); menu.menuOptions.EndGame(); });
        Assert.Contains("apps/developer?id=", log);
        Assert.Contains("Application.Quit", log);
    }

    [Fact]
    public void MainMenu_ResetsTime_LogsScreen_ShowsAds_AndLoadsScenes()
    {
        // Set to zero first, so the check below shows that building the menu puts timeScale back
        // to 1.
        Time.timeScale = 0;
        MainMenuScene menu = null;
        string log = Output(() => { menu = new MainMenuScene(); menu.menu.showIntestitial(); });
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("screen Main Menu", log);
        Assert.Contains("interstitial shown", log);
        menu.menu.LoadScene(2);
        Assert.True(menu.loading.activeSelf);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelButton_StartsAtItsSpawnWithItsSettings_AndCountsDown()
    {
        // Mode 2 is the steering wheel, as the steeringWheelControl check below confirms.
        PlayerPrefs.SetInt("controller", 2);
        var c = Chapter(4);
        Transform spawn = c.levels[3].transform.GetChild(0);
        // Level 4 puts the truck at child 0 of l4, which ChapterScene placed at (400, 0, 10),
        // turned 90 degrees.
        Assert.Equal((spawn.position, spawn.rotation), (c.truck.transform.position, c.truck.transform.rotation));
        // Only level 4's marker child is active.
        Assert.Equal(new[] { false, false, false, true, false }, c.levels.Select(l => l.transform.GetChild(1).gameObject.activeSelf));
        Assert.Equal(new Vector3(-.67f, 1, -2.49f), c.boxes.transform.GetChild(1).localPosition);
        Assert.Equal((15f, 90), (c.truck.GetComponent<truckMaxSpeedControl>().kp, c.ai.timerCount));
        Assert.True(Car(c).steeringWheelControl && !Car(c).useAccelerometerForSteer && Car(c).canControl);
        Assert.True(c.carCamera.activeSelf && !c.levelMenu.activeSelf);
        // The countdown starts at 90, and 2.5 seconds later the text reads 87.
        Run(2.5f);
        Assert.Equal("87", Timer(c));
    }

    [Fact]
    public void LevelButton_LevelThreeHasTheLaterSpeedCapButTheEarlierTime()
    {
        var c = Chapter(3);
        // Level 3 shares level 4's speed cap of 15 but runs 75 seconds, not 90.
        Assert.Equal((15f, 75), (c.truck.GetComponent<truckMaxSpeedControl>().kp, c.ai.timerCount));
        Assert.Equal(c.levels[2].transform.GetChild(0).position, c.truck.transform.position);
    }

    [Theory]
    [InlineData(1, true, 1)]
    [InlineData(5, false, 0)]
    public void LevelButton_SteersByTheSavedModeElseFallsBackToArrows(int saved, bool gyro, int stored)
    {
        PlayerPrefs.SetInt("controller", saved);
        var c = Chapter(2);
        // Saved mode 1 turns on accelerometer steering and is kept. Mode 5 is not known, so the
        // car steers by neither wheel nor tilt and 0 is stored.
        Assert.Equal((gyro, false, stored), (Car(c).useAccelerometerForSteer, Car(c).steeringWheelControl, PlayerPrefs.GetInt("controller")));
    }

    [Fact]
    public void LevelOne_OpensPausedBehindInstructions_UntilContinue()
    {
        var c = Chapter(1);
        Rigidbody box = c.boxes.transform.GetChild(0).GetComponent<Rigidbody>();
        // Level 1 opens with the instructions shown and the timer hidden. The car cannot be
        // controlled, and the truck and boxes are kinematic.
        Assert.True(c.instructionsPanel.activeSelf && !c.timer.activeSelf && !c.ai.sg && !Car(c).canControl);
        Assert.True(c.truck.GetComponent<Rigidbody>().isKinematic && box.isKinematic);
        Run(2);
        // Two seconds pass with no countdown text at all.
        Assert.Equal("", Timer(c));
        c.ai.continueBtn();
        Assert.True(c.timer.activeSelf && Car(c).canControl && !c.truck.GetComponent<Rigidbody>().isKinematic && !box.isKinematic);
        Run(1);
        // One second after continuing, the text reads 74.
        Assert.Equal("74", Timer(c));
    }

    [Fact]
    public void Countdown_ShowsZeroForItsLastSecond_ThenGameOverFreezesPlay()
    {
        var c = Chapter(2);
        // After 75.5 seconds of level 2 the clock shows 0 but play goes on. The next half-second
        // step ends the game.
        Run(75.5f, 0.5f);
        Assert.Equal("0", Timer(c));
        Assert.False(c.gameOverPanel.activeSelf);
        Run(0.5f, 0.5f);
        Assert.True(c.gameOverPanel.activeSelf && !c.ai.sg && !Car(c).canControl && c.truck.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void EscapeExitRestartSelectRateAndBack()
    {
        var c = Chapter(2);
        Input.SetKey(KeyCode.Escape, true);
        Frame();
        Assert.True(c.exitPanel.activeSelf);
        Assert.Contains("Application.Quit", Output(c.ai.ExitPanel));
        Run(5);
        c.ai.restartGameBbutton();
        // Restart shows the second loading screen, which is gone a second later.
        Assert.True(c.loading2.activeSelf);
        Run(1);
        Assert.False(c.loading2.activeSelf);
        Run(0.5f);
        // Half a second after that, the restarted level 2 reads 74.
        Assert.Equal("74", Timer(c));
        c.ai.selectLevel();
        Assert.True(c.levelMenu.activeSelf && !c.carCamera.activeSelf);
        Assert.Contains("apps/details?id=", Output(c.ai.RateUs));
        c.ai.backButton();
        // Back returns to the main menu, build index 0.
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Finish_CompletesTheLevel_UnlocksTheNext_AndALaterStartRestoresIt()
    {
        var c = Chapter(2);
        // A collider other than the truck's leaves the level uncompleted.
        c.finish.SendMessage("OnTriggerEnter", rock);
        Assert.False(c.completePanel.activeSelf);
        Finish(c);
        // Chapter 1 level 2 gives lvel "2", unlocks only b3 and saves levels1 = 1.
        Assert.Equal("2", c.ai.lvel);
        Assert.True(c.completePanel.activeSelf && c.Button(3).interactable && !c.Button(4).interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("levels1"));
        // A fresh chapter scene reads the saved unlock back: b3 stays open and b4 stays locked.
        c = Chapter(1);
        Assert.True(c.Button(3).interactable && !c.Button(4).interactable);
    }

    [Fact]
    public void LevelNumber_IsOffsetByFiveInChapterTwo_AndEmptyOutOfRange()
    {
        // Chapter 2 (scene 2) level 3 counts as level 8, that is 3 + 5. As levels1 was for level
        // 2, the saved key is levels7, one less than the level number.
        var c = Chapter(3, 2);
        Finish(c);
        Assert.Equal("8", c.ai.lvel);
        Assert.True(c.Button(4).interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("levels7"));
        // No sixth level exists, so finishing gives an empty lvel.
        c.ai.allButtons(6);
        Finish(c);
        Assert.Equal("", c.ai.lvel);
    }

    [Fact]
    public void RateUsPanel_ShowsAtTheFourthClear()
    {
        var c = Chapter(1);
        for (int clear = 1; clear <= 4; clear++)
        {
            // Each pass restarts level 1 and clears it. The rate-us panel stays hidden for clears
            // one to three and shows at the fourth.
            c.ai.allButtons(1);
            Finish(c);
            Assert.Equal(clear == 4, c.rateUsPanel.activeSelf);
        }
    }

    [Fact]
    public void GroundContact_IsGameOver()
    {
        var c = Chapter(2);
        // A contact with an untagged object is ignored. Retagging the same object ground makes the
        // next contact end the game.
        c.truck.SendMessage("OnCollisionEnter", new Collision(rock.gameObject));
        Assert.False(c.gameOverPanel.activeSelf);
        rock.gameObject.tag = "ground";
        c.truck.SendMessage("OnCollisionEnter", new Collision(rock.gameObject));
        Assert.True(c.gameOverPanel.activeSelf);
    }

    [Fact]
    public void SpeedCap_MovesAnAxisAtOrPastKpOneTowardZeroEachFrame()
    {
        var c = Chapter(2);
        Rigidbody body = c.truck.GetComponent<Rigidbody>();
        // The 12 and -12 each move one unit toward zero on a frame, giving 11 and -11, then 10 and
        // -10 after Run(1). The z value of 3 is left as it is.
        body.velocity = new Vector3(12, -12, 3);
        Frame();
        Assert.Equal(new Vector3(11, -11, 3), body.velocity);
        Run(1);
        Assert.Equal(new Vector3(10, -10, 3), body.velocity);
    }
}
