using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is global: tests run one at a time, each from a fresh scene and empty PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the example's host and drives it as a player would.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest() { Console.SetOut(Output); }
    public void Dispose() { Console.SetOut(console); }

    /// <summary>A fresh launch, up to the main menu (it opens 1.5 s after start).</summary>
    protected static void Launch(Action beforeLoad = null, string remoteSettings = null)
    {
        Host.Start(null, remoteSettings, beforeLoad);
        Host.Wait(2f);
    }

    protected static GameObject Panel(string tag) { return ReferenceManager.instance.uiManager.PanelsRerefences[tag]; }
    protected static T Panel<T>(string tag) { return Panel(tag).GetComponent<T>(); }

    protected static void Click(string objectName, string method, string argument = null)
    {
        Assert.StartsWith("clicked", Host.Click(objectName, method, argument));
    }

    /// <summary>Play from the menu, through the start camera's intro; the tutorial off unless asked.</summary>
    protected static void StartRun()
    {
        Click("MainMenu", "OnPlayButton");
        Host.Wait(4f);
    }

    /// <summary>Runs, tapping once for each obstacle that comes into target (the tutorial obstacle too), until the time is up or the run ends.</summary>
    protected static void RunTapping(float seconds)
    {
        Obstacle tapped = null;
        for (float t = 0; t < seconds && GameManager.instance.isGameRunning; t += Host.FrameSeconds)
        {
            var target = GameManager.instance.currentObstacleInTarget;
            if (GameManager.instance.isTutorialObstacle && !ReferenceManager.instance.utilityRefrences.tutorialObstacle.isMoved) Host.Tap();
            else if (target != null && target != tapped) { tapped = target; Host.Tap(); }
            else PlayerLoop.Step(Host.FrameSeconds);
        }
    }

    /// <summary>Runs without tapping until the next obstacle ends the run.</summary>
    protected static void RunIntoObstacle()
    {
        for (int frame = 0; frame < 30 * 60 && GameManager.instance.isGameRunning; frame++) PlayerLoop.Step(Host.FrameSeconds);
    }
}
