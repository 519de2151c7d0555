// The start: plays the Unity player's part for the chapter mode. It builds the main menu, taps the
// control-mode button and loads chapter 1, then plays level 2 to its finish, restarts it and lets
// the clock run out. Every value printed is read off the objects.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        var mainMenu = new MainMenuScene();
        Engine.Frame(0.5f);
        mainMenu.menuOptions.selectController();
        Console.WriteLine($"Control mode {mainMenu.menuOptions.c} (steering wheel icon shown: {mainMenu.steer.gameObject.activeSelf}), saved {PlayerPrefs.GetInt("controller")}");
        mainMenu.menu.LoadScene(1);
#pragma warning disable CS0618 // the scripts' own level API
        Console.WriteLine("Loaded scene " + Application.loadedLevel);
#pragma warning restore CS0618

        var chapter = new ChapterScene();
        Engine.Frame(0.5f);
        Engine.Frame(0.5f);
        chapter.ai.allButtons(2);
        Text timer = chapter.timer.GetComponent<Text>();
        Vector3 at = chapter.truck.transform.position;
        Console.WriteLine($"Level {chapter.ai.lvl}: truck at ({at.x}, {at.y}, {at.z}), speed cap {chapter.truck.GetComponent<truckMaxSpeedControl>().kp}, " +
            $"{chapter.ai.timerCount} s, steering wheel control {chapter.truck.GetComponent<RCCCarControllerV2>().steeringWheelControl}");
        for (int i = 1; i <= 8; i++)
        {
            Engine.Frame(0.5f);
            if (i % 2 == 0) Console.WriteLine("Timer " + timer.text);
        }

        chapter.finish.SendMessage("OnTriggerEnter", chapter.truck.GetComponent<Collider>());
        Console.WriteLine($"Finish reached: lvel \"{chapter.ai.lvel}\", level complete panel shown {chapter.completePanel.activeSelf}, " +
            $"level 3 button interactable {chapter.Button(3).interactable}, \"levels1\" = {PlayerPrefs.GetInt("levels1")}");

        chapter.ai.restartGameBbutton();
        for (int i = 1; i <= 400 && !chapter.gameOverPanel.activeSelf; i++)
        {
            Engine.Frame(0.5f);
            if (i % 20 == 0) Console.WriteLine("Timer " + timer.text);
        }
        Console.WriteLine($"Clock ran out at {chapter.ai.counter}: game over panel shown {chapter.gameOverPanel.activeSelf}");
    }
}
