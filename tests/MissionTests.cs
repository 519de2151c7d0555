// Missions mode: mission list (scene 1), vehicle shop (2), town (3) and forest (4).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each Application.LoadLevel call builds a new scene through Build, which points the fields below
/// at that scene's objects. A reference kept from before a load still names the old objects.
/// </summary>
public class MissionTests : HostTest
{
    GameObject scene, loadImage, santa, mainCamera, childrenCamera, gameOverPanel, completePanel, rateUs, controls, coin, popup, suvPopup;
    GameObject[] missions, vehicles, positions, boxes, part1, part2, drops;
    Collider[] cars;
    MissionsScript list;
    UiFunctions menus;
    VehicleSelection shop;
    Button[] townButtons, forestButtons;
    Text time;

    public MissionTests() => Engine.BuildScene = Build;

    /// <summary>
    /// Children go under the current scene root unless a parent is passed.
    /// </summary>
    GameObject Add(string name, bool active = true, GameObject parent = null) => Scene.Child(parent ?? scene, name, active: active);
    /// <summary>
    /// Names count from 1, so Many("Vehicle", 7) gives Vehicle1 to Vehicle7 at array indices 0 to
    /// 6.
    /// </summary>
    GameObject[] Many(string name, int count, bool active = true) => Enumerable.Range(1, count).Select(i => Add(name + i, active)).ToArray();
    Button[] Buttons(string name, int count) => Many(name, count).Select(b => b.AddComponent<Button>()).ToArray();

    /// <summary>
    /// Scene 1 gets the mission list and its menus, scene 2 the vehicle shop, and every index from
    /// 3 up the playable world. Town (3) and forest (4) differ only in the tag on the car
    /// colliders, and index 0 gets just the root and load image.
    /// </summary>
    void Build(int index)
    {
        scene = Scene.Root("Scene " + index);
        loadImage = Add("Load image", false);
        if (index == 1)
        {
            list = scene.AddComponent<MissionsScript>();
            (list.LoadImage, list.TownMissionButton, list.ForestMissionButton) = (loadImage, townButtons = Buttons("Mission", 5), forestButtons = Buttons("Mission", 5));
            // Both lists start locked, so the unlock tests read only what MissionsScript enables.
            foreach (var b in townButtons.Concat(forestButtons)) b.interactable = false;
            menus = scene.AddComponent<UiFunctions>();
            (menus.Levels, menus.LevelsMode, menus.TownLevels, menus.ForestLevels, menus.LoadImage) = (Add("Levels"), Add("Modes"), Add("Town", false), Add("Forest", false), loadImage);
            (menus.LevelsModeBtn, menus.MainMenuBtn) = (Add("Back", false).AddComponent<Button>(), Add("Main menu").AddComponent<Button>());
            (menus.LevelsLoaded, menus.LevelsRemove, menus.LevelsModeLoaded, menus.LevelsModeRemove) = (new AnimationClip(), new AnimationClip(), new AnimationClip(), new AnimationClip());
            // The Animation components let the tests check which of the four clips each menu call
            // plays.
            menus.Levels.AddComponent<Animation>();
            menus.LevelsMode.AddComponent<Animation>();
        }
        else if (index == 2)
        {
            shop = scene.AddComponent<VehicleSelection>();
            shop.Vehicle = vehicles = Many("Vehicle", 7, false);
            // Only the first vehicle starts visible, which is the shop's starting choice.
            vehicles[0].SetActive(true);
            Button[] buttons = Buttons("Button", 4);
            (shop.NextBtn, shop.PrevBtn, shop.BuyBtn, shop.SelectBtn) = (buttons[0], buttons[1], buttons[2], buttons[3]);
            (shop.SuvPop, shop.NotEnoughMoney, shop.LoadImage) = (suvPopup = Add("SUV", false), popup = Add("No money", false), loadImage);
            shop.MoneyTxt = Add("Money").AddComponent<Text>();
        }
        else if (index >= 3)
        {
            var play = scene.AddComponent<Mission2Play>();
            missions = Many("Mission", 5, false);
            (play.Mission1, play.Mission2, play.Mission3, play.Mission4, play.Mission5) = (missions[0], missions[1], missions[2], missions[3], missions[4]);
            (play.CarControls, play.MissionComplete, play.LoadImage) = (controls = Add("Controls"), completePanel = Add("Complete", false), loadImage);
            (play.Accelerator, play.Brake, play.InfoPanel, play.RateUsPanel) = (Add("Accelerator", false), Add("Brake", false), Add("Info", false), rateUs = Add("Rate us", false));
            play.Vehicle = vehicles = Many("Vehicle", 7, false);
            // Each vehicle gets a Body/Collider child whose tag names the mode. cars[1] is the
            // collider of vehicle index 1, the one Play selects through SelectedCar.
            cars = vehicles.Select(v => Scene.Child(Scene.Child(v, "Body"), "Collider", index == 3 ? "Town Car Collider" : "Forest Car Collider").AddComponent<BoxCollider>()).ToArray();
            foreach (var v in vehicles) v.AddComponent<Rigidbody>();
            var place = scene.AddComponent<CarPosition>();
            (place.Vehicles, place.Position) = (vehicles, positions = Many("Position", 8));
            // Start points lie 10 units apart on x, with position i at (10·i, 0, 3), so the
            // start-position theory can tell them apart.
            for (int i = 0; i < 8; i++) positions[i].transform.position = new Vector3(10 * i, 0, 3);
            var manager = scene.AddComponent<GameManager>();
            (manager.TimeCountTxt, manager.CoinCountText, manager.TimeChanging) = (time = Add("Time").AddComponent<Text>(), Add("Coins").AddComponent<Text>(), new AnimationClip());
            time.gameObject.AddComponent<Animation>();
            manager.GameOverPanel = gameOverPanel = Add("Game over", false);
            (santa, mainCamera, childrenCamera) = (Add("Santa", false), Add("Main camera"), Add("Children camera", false));
            // Every mission has an active Part 1 and an inactive Part 2 child. Drop reads these
            // arrays, so they must be filled before the drops are made.
            part1 = missions.Select(m => Add("Part 1", true, m)).ToArray();
            part2 = missions.Select(m => Add("Part 2", false, m)).ToArray();
            // This makes five drops, one per mission, then a sixth under mission 3's Part 2;
            // Deliver picks index 5 once Mission3Part1Complete is set. Drop also reads santa and
            // the cameras assigned above.
            drops = missions.Append(part2[2]).Select(Drop).ToArray();
            (coin = Add("Coin")).AddComponent<CoinsCollection>();
            // The box checker gets a Bed transform as its location.
            Add("Box check").AddComponent<BoxChecker>().location = Add("Bed").transform;
            boxes = Many("Box", 5);
            // These five boxes tagged box, each with a collider and PartsMissionLogic, are the
            // load that the box-check tests move or hide.
            foreach (var box in boxes)
            {
                box.tag = "box";
                box.AddComponent<BoxCollider>();
                box.AddComponent<PartsMissionLogic>();
            }
        }
        // The root is activated only after every reference is wired.
        scene.SetActive(true);
    }

    /// <summary>
    /// Each MissionPass shares the Santa object, both cameras and the controls (as its Canvas), but
    /// gets its own done panel with an Animation.
    /// </summary>
    GameObject Drop(GameObject parent)
    {
        var pass = Add("Drop", true, parent).AddComponent<MissionPass>();
        (pass.Santa, pass.MainCamera, pass.ChildrenCamera, pass.Canvas, pass.MissionDonePanel) = (santa, mainCamera, childrenCamera, controls, Add("Done panel"));
        pass.MissionDonePanel.AddComponent<Animation>();
        (pass.Mission3Part1, pass.Mission3Part2, pass.Mission4Part1, pass.Mission4Part2, pass.Mission5Part1, pass.Mission5Part2) = (part1[2], part2[2], part1[3], part2[3], part1[4], part2[4]);
        return pass.gameObject;
    }

    /// <summary>
    /// One frame runs after loading, before the test looks at the new scene.
    /// </summary>
    void Load(int index)
    {
        Application.LoadLevel(index);
        Frame();
    }

    // Starts mission n of the mode with vehicle 1, as the shop's Select would.
    void Play(bool town, int mission)
    {
        (Mission2Play.TownMissions, Mission2Play.MissionNoToPlay, MissionsScript.PartsMission) = (town, mission, !town && mission >= 3);
        // SelectedCar 1 is vehicle index 1, the SUV whose purchase key the shop theory checks.
        PlayerPrefs.SetInt("SelectedCar", 1);
        Load(town ? 3 : 4);
    }

    /// <summary>
    /// This is looked up each time because every load replaces the scene.
    /// </summary>
    Mission2Play Game => scene.GetComponent<Mission2Play>();

    void Next()
    {
        Game.NextMission2Play();
        Frame();
    }

    /// <summary>
    /// The car's collider is sent into the current mission's drop. Mission n uses drops[n - 1], so
    /// mission 2 hits drops[1]. While mission 3's Part 1 is complete, it uses drops[5] under Part
    /// 2.
    /// </summary>
    void Deliver() => drops[MissionPass.Mission3Part1Complete ? 5 : Mission2Play.MissionNoToPlay - 1].SendMessage("OnTriggerEnter", cars[1]);

    /// <summary>
    /// This reloads the list scene, whose newly built buttons carry the locks MissionsScript
    /// applies.
    /// </summary>
    bool[] Unlocked(bool town)
    {
        Load(1);
        return (town ? townButtons : forestButtons).Select(b => b.interactable).ToArray();
    }

    [Fact]
    public void MissionMenus_ShowAListWithAnimations_AndLoadMenus()
    {
        Load(1);
        Animation levels = menus.Levels.GetComponent<Animation>(), modes = menus.LevelsMode.GetComponent<Animation>();
        // Choosing a mode shows its list and the Back button, and hides Main menu. It also plays
        // LevelsLoaded on the list and LevelsModeRemove on the mode panel.
        menus.ForestMissionSelection();
        Assert.True(menus.ForestLevels.activeSelf && !menus.TownLevels.activeSelf && menus.LevelsModeBtn.gameObject.activeSelf && !menus.MainMenuBtn.gameObject.activeSelf);
        Assert.True(levels.isPlaying && levels.clip == menus.LevelsLoaded && modes.isPlaying && modes.clip == menus.LevelsModeRemove);
        menus.TownMissionSelection();
        Assert.True(menus.TownLevels.activeSelf && !menus.ForestLevels.activeSelf);
        // Going back swaps both clips and both buttons.
        menus.BackToLevelMode();
        Assert.True(levels.clip == menus.LevelsRemove && modes.clip == menus.LevelsModeLoaded && menus.MainMenuBtn.gameObject.activeSelf && !menus.LevelsModeBtn.gameObject.activeSelf);
        menus.MainMenu();
        Assert.Equal(0, Application.loadedLevel);
        menus.LevelMenu();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MissionList_UnlocksTheSavedCount_AndStartsTheTappedMission()
    {
        // A saved count of 2 unlocks buttons 1 to 3, as the assert expects.
        PlayerPrefs.SetInt("TownMissionNo", 2);
        // This is set beforehand to show that a town pick clears PartsMission.
        MissionsScript.PartsMission = true;
        Assert.Equal(new[] { true, true, true, false, false }, Unlocked(true));
        // It is held in a local because loading scene 2 points the field at the shop's load image.
        GameObject image = loadImage;
        list.TownMission(townButtons[2]);
        Assert.True(Mission2Play.TownMissions && image.activeSelf && !MissionsScript.PartsMission);
        Assert.Equal((3, 2), (Mission2Play.MissionNoToPlay, Application.loadedLevel));
        Assert.Equal(new[] { true, false, false, false, false }, Unlocked(false));
        // Forest mission 4 counts as a parts mission, so this pick sets the flag again.
        list.ForrestMission(forestButtons[3]);
        Assert.True(MissionsScript.PartsMission && !Mission2Play.TownMissions);
        Assert.Equal((4, 2), (Mission2Play.MissionNoToPlay, Application.loadedLevel));
    }

    [Fact]
    public void Shop_ShowsMoney_StepsThroughVehicles_BuysAndSelects()
    {
        // 2500 minus the SUV's 2000 leaves the $500 checked below.
        PlayerPrefs.SetInt("MoneyCollectedCount", 2500);
        Load(2);
        Assert.False(shop.PrevBtn.interactable);
        shop.NextVehicle();
        Frame();
        Assert.True(vehicles[1].activeSelf && !vehicles[0].activeSelf && shop.BuyBtn.gameObject.activeSelf && !shop.SelectBtn.gameObject.activeSelf);
        shop.BuyVehicle();
        Frame();
        Assert.True(shop.MoneyTxt.text == "$500" && shop.SelectBtn.gameObject.activeSelf && !shop.BuyBtn.gameObject.activeSelf);
        // Six steps from index 1 would pass the last vehicle. The asserts expect the shop to stop
        // at index 6 with Next disabled.
        for (int i = 0; i < 6; i++) shop.NextVehicle();
        Frame();
        Assert.True(vehicles[6].activeSelf && !shop.NextBtn.interactable && shop.PrevBtn.interactable);
        // Five steps back from 6 return to the SUV bought above. With TownMissions unset, Select
        // goes to forest scene 4.
        for (int i = 0; i < 5; i++) shop.PreviousVehicle();
        shop.SelectedVehicle();
        Assert.Equal((1, 4), (PlayerPrefs.GetInt("SelectedCar"), Application.loadedLevel));
    }

    [Theory]
    [InlineData(1, 2000, "IsSuvBought?")]
    [InlineData(2, 20000, "IsPassiedBought?")]
    [InlineData(3, 25000, "IsSedanBought?")]
    [InlineData(4, 30000, "IsBusBought?")]
    [InlineData(5, 35000, "IsSofieBought?")]
    [InlineData(6, 50000, "IsLolvoBought?")]
    public void Shop_PricesAndTheNotEnoughMoneyPopup(int vehicle, int price, string key)
    {
        // Funds equal to the price buy the vehicle and leave exactly 0, so a second Buy finds too
        // little money and shows the popup.
        PlayerPrefs.SetInt("MoneyCollectedCount", price);
        Load(2);
        for (int i = 0; i < vehicle; i++) shop.NextVehicle();
        shop.BuyVehicle();
        Assert.Equal((0, 1, false), (PlayerPrefs.GetInt("MoneyCollectedCount"), PlayerPrefs.GetInt(key), popup.activeSelf));
        shop.BuyVehicle();
        Assert.True(popup.activeSelf);
    }

    [Theory]
    [InlineData(false, 2, true)]
    [InlineData(false, 3, false)]
    [InlineData(true, 1, false)]
    public void Select_ForestMissionsOneTwoAndFiveNeedTheSuv(bool town, int mission, bool suvPopup)
    {
        (Mission2Play.TownMissions, Mission2Play.MissionNoToPlay) = (town, mission);
        // The shop opens on vehicle 0, so forest mission 2 shows the SUV popup and stays in the
        // shop. The other picks load their mode's scene.
        Application.LoadLevel(2);
        GameObject shown = this.suvPopup;
        shop.SelectedVehicle();
        Assert.Equal(suvPopup, shown.activeSelf);
        Assert.Equal(suvPopup ? 2 : town ? 3 : 4, Application.loadedLevel);
    }

    [Fact]
    public void MissionPlay_StartsTheMission_TicksTheClock_AndEndsInGameOverAtZero()
    {
        // Coins are paid out even on game over: the one coin taken below raises 100 to 120.
        PlayerPrefs.SetInt("MoneyCollectedCount", 100);
        Play(true, 2);
        Assert.True(missions[1].activeSelf && vehicles[1].activeSelf && !vehicles[0].activeSelf);
        coin.SendMessage("OnTriggerEnter", cars[1]);
        // The timer shows 35 one second in, so town mission 2 starts at 36 seconds.
        Run(1);
        Assert.Equal("35", time.text);
        Animation warning = time.GetComponent<Animation>();
        // The warning animation starts between 26 and 27 seconds in, about 10 seconds before the
        // end. The clock runs out within the 9.5 seconds that follow.
        Run(25);
        Assert.False(warning.isPlaying);
        Run(1);
        Assert.True(warning.isPlaying && warning.clip != null);
        Run(9.5f);
        Assert.True(gameOverPanel.activeSelf && !controls.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeAll, vehicles[1].GetComponent<Rigidbody>().constraints);
        Assert.Equal(120, PlayerPrefs.GetInt("MoneyCollectedCount"));
    }

    [Theory]
    [InlineData(true, 1, 31, 0)]
    [InlineData(true, 3, 41, 2)]
    [InlineData(true, 4, 61, 3)]
    [InlineData(true, 5, 81, 4)]
    [InlineData(false, 1, 151, 0)]
    [InlineData(false, 2, 151, 1)]
    [InlineData(false, 3, 151, 2)]
    [InlineData(false, 4, 131, 4)]
    [InlineData(false, 5, 160, 6)]
    public void MissionPlay_TimeAndStartPositionPerMissionAndMode(bool town, int mission, int seconds, int position)
    {
        // Loading mission 2 first shows that the next load sets its own time and start position
        // rather than keeping the earlier ones. Only missions after the first start the clock at
        // once.
        Play(town, 2);
        Play(town, mission);
        Assert.Equal((seconds, mission > 1), (GameManager.time, GameManager.GameStart));
        // For example, forest mission 5 puts the car at positions[6], which is (60, 0, 3).
        Assert.Equal(positions[position].transform.position, vehicles[1].transform.position);
    }

    [Fact]
    public void TownDelivery_PaysFreezesTheClock_ShowsSanta_CompletesAndSavesProgress()
    {
        Play(true, 1);
        // Mission 1 does not start by itself, so the test begins it. After 4 of its 31 seconds,
        // the clock reads 27.
        scene.GetComponent<GameManager>().GameBegins();
        Run(4);
        GameManager.CoinsCounter = 2;
        // A box entering the drop doesn't count. Only the car delivery in Deliver pays 20 per coin
        // plus 5 per remaining second.
        drops[0].SendMessage("OnTriggerEnter", boxes[0].GetComponent<Collider>());
        Deliver();
        Assert.Equal(2 * 20 + 27 * 5, PlayerPrefs.GetInt("MoneyCollectedCount"));
        Assert.True(santa.activeSelf && !mainCamera.activeSelf && !vehicles[1].activeSelf && !controls.activeSelf);
        // Santa shows first, and the children camera appears 2 seconds later with the clock frozen
        // at 27. The finish comes 2.25 seconds after that, and rate us one second later.
        Run(2);
        Assert.True(childrenCamera.activeSelf && !santa.activeSelf);
        Assert.Equal(27, GameManager.time);
        Run(2.25f);
        Assert.True(MissionPass.MissionComplete && mainCamera.activeSelf && !missions[0].activeSelf && completePanel.activeSelf && !rateUs.activeSelf);
        Run(1);
        Assert.True(rateUs.activeSelf);
    }

    [Fact]
    public void ForestMission_CompletedAsTheNextOne_UnlocksTheFollowing()
    {
        PlayerPrefs.SetInt("ForestMissionNo", 1);
        // Loading the list first lets MissionsScript take in the saved count of 1, so mission 2 is
        // the next one and its completion saves 2.
        Unlocked(false);
        Play(false, 2);
        Deliver();
        Assert.Equal(2, PlayerPrefs.GetInt("ForestMissionNo"));
        Next();
        // The next mission, forest 3, is a parts mission, whose boxes start hidden.
        Assert.False(boxes[0].activeSelf);
        Assert.True(Unlocked(false)[2]);
    }

    [Fact]
    public void TownMissions_CompletedInARow_EachSaveProgress()
    {
        Play(true, 1);
        Deliver();
        // 4.25 seconds is the span from delivery to MissionComplete, so Next follows a finished
        // mission.
        Run(4.25f);
        Next();
        Deliver();
        Assert.True(Unlocked(true)[2]);
    }

    [Fact]
    public void ForestPartsMissions_CompleteAtTheDeliveryAfterPartOne_AndNextStartsAtPartOne()
    {
        Play(false, 3);
        // The first delivery finishes Part 1 and shows Part 2. The clock reads 58 three seconds
        // later, so it was set anew rather than continuing from 151.
        Deliver();
        Run(3);
        Assert.True(part2[2].activeSelf && MissionPass.Mission3Part1Complete && GameManager.time == 58);
        // With Mission3Part1Complete set, this goes to drops[5] under Part 2, which finishes the
        // mission and clears the flag.
        Deliver();
        Run(4.25f);
        Assert.True(MissionPass.MissionComplete);
        Assert.False(MissionPass.Mission3Part1Complete);
        Next();
        // Mission 4 uses one drop for both parts: the first delivery sets its Part 1 flag, and the
        // second finishes the mission.
        Deliver();
        Assert.True(MissionPass.Mission4Part1Complete && part2[3].activeSelf && !part1[3].activeSelf);
        Run(4);
        Assert.Equal((97, false), (GameManager.time, MissionPass.MissionComplete));
        Deliver();
        Run(4);
        Assert.True(MissionPass.MissionComplete);
    }

    [Fact]
    public void RestartAndMainMenu_ReloadAndClearTheEnd()
    {
        Play(false, 2);
        GameManager.GameOver = true;
        controls.name = "TownRestart";
        // The button's name makes RestartMission set town mode while it reloads scene 4 and clears
        // GameOver.
        Game.RestartMission(controls.AddComponent<Button>());
        Assert.True(!GameManager.GameOver && Mission2Play.TownMissions && Application.loadedLevel == 4);
        Game.MainMenu();
        Assert.True(!Mission2Play.TownMissions && Application.loadedLevel == 1);
    }

    [Fact]
    public void Coin_IsTakenOnceByEitherCarCollider()
    {
        Play(false, 1);
        // The box's collider is ignored, and only the car's collider takes the coin.
        coin.SendMessage("OnTriggerEnter", boxes[0].GetComponent<Collider>());
        Assert.Equal(0, GameManager.CoinsCounter);
        coin.SendMessage("OnTriggerEnter", cars[1]);
        Assert.True(GameManager.CoinsCounter == 1 && !coin.activeSelf);
    }

    [Fact]
    public void BoxCheck_OutsidePartsMissions_AnythingButFiveBoxesIsGameOver()
    {
        Play(true, 2);
        Run(1);
        Assert.False(gameOverPanel.activeSelf);
        // Moving one of the five boxes brings game over within half a second.
        boxes[0].transform.position = new Vector3(0, 0, 2.5f);
        Run(0.5f);
        Assert.True(gameOverPanel.activeSelf);
    }

    [Fact]
    public void PartsObjects_HiddenUntilPartOne_ThenShownAndChecked()
    {
        Play(false, 5);
        Run(1);
        // In a parts mission, the boxes stay hidden and the box check stays quiet until Part 1 is
        // delivered.
        Assert.True(boxes.All(b => !b.activeSelf) && !gameOverPanel.activeSelf);
        Deliver();
        // The clock reads 90 a second after the Part 1 delivery.
        Run(1);
        Assert.True(boxes.All(b => b.activeSelf) && !gameOverPanel.activeSelf && GameManager.time == 90);
        // Once the boxes are shown, a missing one ends the game.
        boxes[0].SetActive(false);
        Run(0.5f);
        Assert.True(gameOverPanel.activeSelf);
        // After game over, the Part 1 flag reads false even after another delivery.
        Deliver();
        Assert.False(MissionPass.Mission5Part1Complete);
    }
}
