// Each test starts a fresh run of the player: the engine and the scripts' static state.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this constructor resets the engine and every
    /// shared static flag and counter before a test runs. Parallel runs are disabled because that
    /// static state is shared.
    /// </summary>
    protected HostTest()
    {
        Engine.Reset();
        MissionsScript.TownMissionCount = MissionsScript.ForestMissionCount = 0;
        MissionsScript.PartsMission = Mission2Play.TownMissions = false;
        Mission2Play.MissionNoToPlay = 1;
        GameManager.GameOver = GameManager.GameStart = GameManager.TimeFreeze = false;
        GameManager.time = GameManager.CoinsCounter = GameManager.MoneyCounter = 0;
        MissionPass.MissionComplete = MissionPass.Mission3Part1Complete = false;
        MissionPass.Mission4Part1Complete = MissionPass.Mission5Part1Complete = false;
    }

    protected static void Frame() => Engine.Frame(0.25f);

    protected static void Run(float seconds, float step = 0.25f)
    {
        // The frame count is seconds divided by step, rounded. Run(9.5f) makes 38 frames of 0.25
        // s, and Run(2.25f) makes 9.
        for (int i = 0; i < Math.Round(seconds / step); i++) Engine.Frame(step);
    }

    protected static string Output(Action action)
    {
        TextWriter was = Console.Out;
        var log = new StringWriter();
        // Console.Out is swapped for a buffer while the action runs. The earlier writer is then
        // put back, and the captured text is returned.
        Console.SetOut(log);
        action();
        Console.SetOut(was);
        return log.ToString();
    }
}
