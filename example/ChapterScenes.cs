// The host's part for the chapter mode: the objects that the main menu (build index 0) and a
// chapter (1 or 2) hold, built in code with their fields wired as the Inspector would, since
// scenes are not written. The example and the tests build these scenes with it.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the object trees that the chapter-mode scenes hold. Each object is made with new
/// GameObject, so it joins GameObject.all, and a later Application.LoadLevel destroys its root
/// unless DontDestroyOnLoad kept it.
/// </summary>
public static class Scene
{
    /// <summary>An inactive root; SetActive(true) then wakes what was wired under it, as a scene load does.</summary>
    public static GameObject Root(string name)
    {
        // Made inactive before anything is added. AddComponent on this root or its children then
        // only registers the scripts, so the order of wiring does not matter until the caller
        // activates the root.
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    public static GameObject Child(GameObject parent, string name, string tag = "Untagged", bool active = true)
    {
        // The tag is set before the object is parented or activated, so a script that searches by
        // tag finds it once the object is active.
        var child = new GameObject(name) { tag = tag };
        child.transform.parent = parent.transform;
        // With active false the child stays asleep even after its root wakes. Its scripts get
        // Awake only when something calls SetActive(true) on it.
        child.SetActive(active);
        return child;
    }

    /// <summary>The truck as both the chapters and the persistent levels hold it.</summary>
    public static GameObject Truck(GameObject parent)
    {
        // Tagged car. Its BoxCollider is the first Collider that GetComponent finds, and the
        // chapter tests send that collider as the trigger argument.
        GameObject truck = Child(parent, "Truck", "car");
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<BoxCollider>();
        truck.AddComponent<RCCCarControllerV2>();
        truck.AddComponent<truckMaxSpeedControl>();
        return truck;
    }
}

public class MainMenuScene
{
    /// <summary>
    /// The field initializer creates the inactive root before the constructor body runs, so every
    /// Child call below can parent to it.
    /// </summary>
    public readonly GameObject root = Scene.Root("Main menu"), options, loading;
    public readonly Image gyro, steer, arrow, tick, cross;
    public readonly mainmenuAI menuOptions;
    public readonly menuScript menu;

    public MainMenuScene()
    {
        // Added first among the root's children. When the root wakes, this GoogleAnalytics gets
        // Awake, and sets its instance, before the menu's scripts do.
        Scene.Child(root, "GoogleAnalytics").AddComponent<GoogleAnalytics>();
        options = Scene.Child(root, "Options panel", active: false);
        loading = Scene.Child(root, "Loading", active: false);
        gyro = Icon("Gyro");
        steer = Icon("Steering wheel");
        arrow = Icon("Arrows");
        tick = Icon("Tick");
        cross = Icon("Cross");
        // Both menu scripts share one active object. They are added after their target panels and
        // icons exist, so all their fields are set before any Awake or Start runs.
        GameObject menuObject = Scene.Child(root, "Menu");
        menuOptions = menuObject.AddComponent<mainmenuAI>();
        menuOptions.playerChoice = options;
        (menuOptions.gyro, menuOptions.steer, menuOptions.arrow, menuOptions.tick, menuOptions.cross) = (gyro, steer, arrow, tick, cross);
        menu = menuObject.AddComponent<menuScript>();
        menu.loadingImage = loading;
        // Waking the root runs Awake and then OnEnable, depth first in child order, on the active
        // objects only. Start follows on the next Engine.Frame, and the hidden icons and panels
        // stay unwoken.
        root.SetActive(true);
    }

    /// <summary>
    /// Each icon starts hidden. The tests check through activeSelf which one mainmenuAI has shown.
    /// </summary>
    Image Icon(string name) => Scene.Child(root, name, active: false).AddComponent<Image>();
}

public class ChapterScene
{
    public readonly GameObject root = Scene.Root("Chapter"), brains, truck, boxes, timer, canvas, levelMenu, carCamera,
        loading, loading2, gameOverPanel, completePanel, rateUsPanel, instructionsPanel, exitPanel, finish;
    public readonly GameObject[] levels = new GameObject[5], buttons = new GameObject[5];
    public readonly AI ai;
    public readonly retainInformation records;

    public ChapterScene()
    {
        // Brains is the first child, so on activation its AI wakes before the truck, the boxes and
        // every other script.
        brains = Scene.Child(root, "Brains", "brains");
        ai = brains.AddComponent<AI>();
        truck = Scene.Truck(root);
        // collisionDetection and triggerDetect are both handed the brains object, not the AI
        // component.
        truck.AddComponent<collisionDetection>().brains = brains;
        boxes = Scene.Child(root, "Boxes");
        // Two boxes, Box 0 and Box 1, each tagged box with its own Rigidbody. The tests read them
        // back by child index.
        for (int i = 0; i < 2; i++) Scene.Child(boxes, "Box " + i, "box").AddComponent<Rigidbody>();
        timer = Scene.Child(root, "Timer", active: false);
        timer.AddComponent<Text>();
        canvas = Scene.Child(root, "RCC canvas");
        canvas.AddComponent<Canvas>();
        levelMenu = Scene.Child(root, "Level selection");
        carCamera = Scene.Child(root, "Car camera", active: false);
        loading = Scene.Child(root, "Loading", active: false);
        loading2 = Scene.Child(root, "Loading 2", active: false);
        gameOverPanel = Scene.Child(root, "Game over", active: false);
        completePanel = Scene.Child(root, "Level complete", active: false);
        rateUsPanel = Scene.Child(root, "Rate us", active: false);
        instructionsPanel = Scene.Child(root, "Instructions", active: false);
        exitPanel = Scene.Child(root, "Exit", active: false);
        // Each level root l1 to l5 gets Spawn as child 0 and a Level n marker as child 1, and the
        // tests reach them by those indices. Level roots sit at the origin unrotated, so the
        // spawn's world pose equals its set values: l4 (i = 3) spawns at (400, 0, 10), turned 90
        // degrees about y.
        for (int i = 0; i < 5; i++)
        {
            levels[i] = Scene.Child(root, "l" + (i + 1));
            Transform spawn = Scene.Child(levels[i], "Spawn").transform;
            spawn.position = new Vector3(100 * (i + 1), 0, 10);
            spawn.rotation = Quaternion.Euler(0, 30 * i, 0);
            Scene.Child(levels[i], "Level " + (i + 1));
        }
        // Extra is made before the buttons but gets retainInformation only after they exist, so
        // its five button fields can be wired before the root wakes.
        GameObject extra = Scene.Child(root, "Extra");
        for (int i = 0; i < 5; i++)
        {
            // Buttons b1 to b5 live under the level selection object, so hiding levelMenu hides
            // all of them.
            buttons[i] = Scene.Child(levelMenu, "b" + (i + 1));
            buttons[i].AddComponent<Button>();
        }
        records = extra.AddComponent<retainInformation>();
        (records.b1, records.b2, records.b3, records.b4, records.b5) = (buttons[0], buttons[1], buttons[2], buttons[3], buttons[4]);
        finish = Scene.Child(root, "Finish");
        finish.AddComponent<BoxCollider>();
        finish.AddComponent<triggerDetect>().brains = brains;

        (ai.carCamera, ai.starting, ai.boxes, ai.timer, ai.car, ai.rccCnvs, ai.extra) = (carCamera, levelMenu, boxes, timer, truck, canvas, extra);
        (ai.l1, ai.l2, ai.l3, ai.l4, ai.l5) = (levels[0], levels[1], levels[2], levels[3], levels[4]);
        (ai.loadingImg, ai.loadingImg2, ai.gameOverPanel, ai.levelCompletePanel) = (loading, loading2, gameOverPanel, completePanel);
        (ai.rateUspanel, ai.instPanel, ai.exitpanel) = (rateUsPanel, instructionsPanel, exitPanel);
        // Activation wakes everything wired above at once. The hidden timer, camera, loading
        // screens and panels wake later, when a script shows them.
        root.SetActive(true);
    }

    /// <summary>
    /// Takes a 1-based level number: Button(3) is b3. 0 or anything above 5 falls outside the
    /// array.
    /// </summary>
    public Button Button(int level) => buttons[level - 1].GetComponent<Button>();
}
