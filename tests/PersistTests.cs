// Persistent-levels mode: the kept objects, level scenes 3 to 9 and menus 1 and 2.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The root built in the constructor lives across loads, while Build makes a new scene for each
/// index. Each level scene carries markers where the load puts the truck and box.
/// </summary>
public class PersistTests : HostTest
{
    readonly GameObject root, truck, canvas, panel, box, loading;
    readonly persist keeper;
    GameObject level;
    Button[] menuButtons;

    public PersistTests()
    {
        root = Scene.Root("Persist");
        root.tag = "persist";
        keeper = root.AddComponent<persist>();
        truck = Scene.Truck(root);
        canvas = Scene.Child(root, "RCC canvas");
        // There are nine control children under the canvas and four parts under the main panel.
        // The first part holds a Text label.
        for (int i = 0; i < 9; i++) Scene.Child(canvas, "Control " + i);
        panel = Scene.Child(canvas, "Main panel", active: false);
        for (int i = 0; i < 4; i++) Scene.Child(panel, "Panel part " + i);
        Scene.Child(panel.transform.GetChild(0).gameObject, "Label").AddComponent<Text>();
        // The box has a collider and a body, and level loads replace both components.
        box = Scene.Child(root, "Box", "box");
        box.AddComponent<BoxCollider>();
        box.AddComponent<Rigidbody>();
        loading = Scene.Child(root, "Loading");
        GameObject timer = Scene.Child(root, "Timer"), camera = Scene.Child(root, "Camera"), light = Scene.Child(root, "Light");
        timer.AddComponent<Text>();
        camera.AddComponent<Camera>();
        camera.AddComponent<mainCameraRotation>();
        light.AddComponent<Light>();
        var counter = canvas.AddComponent<boxDetectionScript>();
        (counter.truck, counter.mainGamePanel, counter.suddendeath) = (truck, panel, timer);
        var start = panel.AddComponent<panelScript>();
        (start.truck2, start.boxx, start.rccCanvas, start.loadingImg) = (truck, box, canvas, loading);
        (keeper.vehicle, keeper.cnvs, keeper.t1, keeper.bx, keeper.camera, keeper.dlight, keeper.panl) = (truck, canvas, timer, box, camera, light, panel);
        root.SetActive(true);
        Engine.BuildScene = Build;
    }

    void Build(int index)
    {
        GameObject scene = Scene.Root("Scene " + index);
        // Indices 1 and 2 are menus with seven buttons, with only b1 enabled at first. Every
        // higher index is a level whose car marker sits at (10·index, 1, 5), turned 90° on y, with
        // the box marker 2 units higher; level 5 uses (50, 1, 5) and (50, 3, 5).
        if (index <= 2)
        {
            menuButtons = Enumerable.Range(1, 7).Select(b => Scene.Child(scene, "b" + b).AddComponent<Button>()).ToArray();
            foreach (var b in menuButtons.Skip(1)) b.interactable = false;
            var menu = scene.AddComponent<mainMenuScript>();
            (menu.b1, menu.b2, menu.b3, menu.b4, menu.b5, menu.b6, menu.b7) = (B(0), B(1), B(2), B(3), B(4), B(5), B(6));
        }
        else
        {
            level = scene;
            Transform car = Scene.Child(scene, "Car marker", "carComponentValued").transform;
            (car.position, car.rotation) = (new Vector3(10 * index, 1, 5), Quaternion.Euler(0, 90, 0));
            Scene.Child(scene, "Box marker", "boxComponentValued").transform.position = new Vector3(10 * index, 3, 5);
            Scene.Child(scene, "Finish").AddComponent<finishLineScript>();
            Scene.Child(scene, "Terrain").AddComponent<TterrainTwoScript>();
        }
        scene.SetActive(true);
    }

    GameObject B(int i) => menuButtons[i].gameObject;
    GameObject Part(int i) => panel.transform.GetChild(i).gameObject;
    boxDetectionScript Counter => canvas.GetComponent<boxDetectionScript>();
    panelScript Start => panel.GetComponent<panelScript>();
    string Timer => keeper.t1.GetComponent<Text>().text;
    GameObject Child(int i) => level.transform.GetChild(i).gameObject; // 0 car marker, 1 box marker, 2 finish, 3 terrain

    void AtMarkers()
    {
        Transform car = Child(0).transform;
        // The truck must match the car marker's position and rotation, and the box must match the
        // box marker's position.
        Assert.Equal((car.position, car.rotation, Child(1).transform.position), (truck.transform.position, truck.transform.rotation, box.transform.position));
    }

    void Load(int index)
    {
        Application.LoadLevel(index);
        // Each load is followed by half a second, which is two frames.
        Run(0.5f);
    }

    [Fact]
    public void LevelLoad_PlacesTruckAndFreshBoxAtMarkers_AndTurnOffPanelStartsTheRun()
    {
        // These are kept to show that the load destroys them, since a destroyed Unity object
        // compares as false.
        Rigidbody oldBody = box.GetComponent<Rigidbody>();
        Collider oldCollider = box.GetComponent<BoxCollider>();
        Load(5);
        AtMarkers();
        Assert.True(!oldBody && !oldCollider && box.GetComponent<Rigidbody>() && box.GetComponent<BoxCollider>());
        Assert.True(panel.activeSelf && Part(0).activeSelf && !Part(1).activeSelf);
        // The truck is disabled first, so the call is seen turning it back on.
        truck.SetActive(false);
        Start.turnOffPanel();
        var car2 = truck.GetComponent<RCCCarControllerV2>();
        Assert.True(truck.activeSelf && car2.mobileController && car2.steeringWheelControl && Start.startGame && !panel.activeSelf);
        // Level 5 gets 90 seconds.
        Assert.Equal(90, Counter.timerCount);
        Load(1);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void TurnOffPanel_GivesLevelsSevenToNine150SecondsAndSpeedCap25()
    {
        // Levels 7 to 9 get 150 seconds and kp 25 on the speed control.
        Load(7);
        Start.turnOffPanel();
        Assert.Equal((150f, 25f), (Counter.timerCount, truck.GetComponent<truckMaxSpeedControl>().kp));
    }

    [Fact]
    public void Countdown_RunsIntoTheTimer_AtZeroShowsTimeUp_AndTheMenuToggles()
    {
        Load(3);
        Start.turnOffPanel();
        // Level 3 runs 60 seconds in all: 57 shows after 2.5 seconds. At 60 seconds, the panel
        // switches to its time-up part and startGame drops.
        Run(2.5f);
        Assert.Equal("57", Timer);
        Run(57.5f);
        Assert.True(panel.activeSelf && !Part(0).activeSelf && Part(1).activeSelf && !Start.startGame);
        Assert.Equal("0", Timer);
        // The timer stays at 0 after the time is up.
        Run(2);
        Assert.Equal("0", Timer);
        // menuActivation toggles the panel, which then labels its first part Resume Game.
        Counter.menuActivation();
        Assert.False(panel.activeSelf);
        Counter.menuActivation();
        Assert.True(panel.activeSelf);
        Assert.Equal("Resume Game", Part(0).transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void Navigation_NextPrevAndRestart_LoadAfterOneSecond()
    {
        Load(5);
        // next and prev show the loading image and load the adjacent level a second later. The
        // image is gone once the new level is in.
        Start.next();
        Assert.True(loading.activeSelf);
        Run(1);
        Assert.Equal(6, Application.loadedLevel);
        Start.prev();
        Run(1);
        Assert.Equal(5, Application.loadedLevel);
        Assert.False(loading.activeSelf);
        GameObject before = level;
        // Restart rebuilds level 5 and starts the run without the panel.
        Start.restartGame();
        Run(1);
        Assert.True(!before && level && Start.startGame && !panel.activeSelf);
        Assert.Equal(5, Application.loadedLevel);
    }

    [Theory]
    [InlineData(6, 1)]
    [InlineData(7, 2)]
    public void GoToForestMenu_DestroysEverything_AndLoadsThatLevelsMenu(int index, int menu)
    {
        Load(index);
        // The kept root and truck are destroyed, and only the menu scene remains. Level 6 returns
        // to menu 1, and level 7 to menu 2.
        Start.goToForestMenu();
        Run(1);
        Assert.True(!truck && !root && menuButtons != null);
        Assert.Equal(menu, Application.loadedLevel);
    }

    [Fact]
    public void FinishLine_ShowsEndPanel_RecordsTheLevel_AndTheMenuUnlocksTheNext()
    {
        Load(5);
        Start.turnOffPanel();
        Run(1);
        // Finishing level 5 sets l3 but not l2. The menu then enables b4 as well as b1.
        Child(2).SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
        Assert.True(panel.activeSelf && Part(3).activeSelf && !Part(0).activeSelf && Part(1).activeSelf && !Start.startGame);
        Assert.True(keeper.l3 && !keeper.l2);
        Load(1);
        Assert.Equal(new[] { true, false, false, true, false, false, false }, menuButtons.Select(b => b.interactable));
    }

    [Fact]
    public void BoxOnTerrain_ReloadsTheLevelAfterOneSecond()
    {
        Load(5);
        Start.turnOffPanel();
        box.transform.position = truck.transform.position = new Vector3(500, -20, 400);
        GameObject before = level;
        // Both the truck and the box hit the terrain. The reload comes a second later, not at
        // 0.75, and puts both back at the markers.
        Child(3).SendMessage("OnCollisionEnter", new Collision(truck));
        Child(3).SendMessage("OnCollisionEnter", new Collision(box));
        Run(0.75f);
        Assert.True(before);
        Run(0.25f);
        Assert.True(!before && level);
        Assert.Equal(5, Application.loadedLevel);
        AtMarkers();
    }

    [Fact]
    public void MenuCamera_SpinsAStepEachFrame()
    {
        Application.LoadLevel(1);
        Frame();
        // The camera turns about y only, so the quaternion's y is sin(angle/2). Twice the angle
        // after two frames shows an equal step each frame.
        Quaternion one = keeper.camera.transform.rotation;
        Frame();
        Quaternion two = keeper.camera.transform.rotation;
        Assert.True(one.y > 0 && one.x == 0 && one.z == 0);
        Assert.Equal(2 * Math.Asin(one.y), Math.Asin(two.y), 6);
    }
}
