using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as a player does, through the example host's scenes and commands, and keeps what
/// it prints.
/// </summary>
static class Game
{
    static readonly StringWriter output = new StringWriter();

    static Game()
    {
        Scenes.Register();
        Console.SetOut(output);
    }

    public static string Output => output.ToString();

    /// <summary>A new player: no saved values, time running, sound on.</summary>
    public static void Reset()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.pause = false;
        output.GetStringBuilder().Clear();
    }

    public static void Load(string scene)
    {
        Host.Load(scene);
        Assert.DoesNotContain("Exception", Output);
    }

    /// <summary>Opens level n (1-based) as level selection does and starts playing it.</summary>
    public static void Level(int n)
    {
        PlayerPrefs.SetInt("CurrentLevelNumber", n - 1);
        Load("IXDEVEL_Gamepaly");
        Play("press GUIManager HideTipsPanel");
        if (n == 1)
        {
            Play("press Gameplay SkipTutrial");
        }
        Play("press Gameplay okButtonClicked");
    }

    public static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
        Assert.DoesNotContain("Exception", Output);
        Assert.DoesNotContain("Unknown command", Output);
    }

    /// <summary>Drives into the pickup point and stays until the passenger is in.</summary>
    public static void Pickup()
    {
        Play("drive PickupPoint", "wait 6", "press Gameplay okButtonClicked");
    }

    public static void Drop()
    {
        Play("drive DropPoint", "wait 4");
    }

    /// <summary>Opens the passengers mode, closes its objective and goes back to the level.</summary>
    public static void VisitPassengers()
    {
        Play("press Gameplay ChangeGameMode", "wait 0.5", "press Gameplay okButtonClicked", "press Gameplay ChangeGameMode", "wait 0.5");
    }

    /// <summary>Time and sound both run, or both are stopped.</summary>
    public static void AssertRunning(bool running)
    {
        Assert.Equal(running ? 1 : 0, Time.timeScale);
        Assert.Equal(!running, AudioListener.pause);
    }

    public static bool Active(string name)
    {
        return Host.Find(name) != null;
    }

    public static T Get<T>(string name) where T : Component
    {
        return Host.Find(name).GetComponent<T>();
    }

    public static GameObject Car => Host.ActiveObjects.Single(o => o.tag == "Player");

    public static IXDEVEL_Gameplay Gameplay => Get<IXDEVEL_Gameplay>("Gameplay");

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
