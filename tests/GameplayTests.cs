/*
 * Drives the gameplay scene through scripted steps and checks what it shows and saves: the chosen
 * level and car, the tutorial, the objective dialogue and timer, failing on time, pause, tips, the
 * scene buttons and the passengers mode. Every test starts with Game.Reset so that preferences and
 * time scale from an earlier test don't carry over. Values the scene reads when it opens, such as
 * CurrentLevelNumber and Cash, are set before Game.Load. Steps go through Game.Play as text
 * commands: press a method on an object, wait some seconds, drive to an object, or click at two
 * coordinates.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The gameplay scene's level, tutorial, timer, pause and panels.</summary>
public class GameplayTests
{
    [Fact]
    public void GameplayOpensOnlyTheChosenLevelAndItsCar()
    {
        Game.Reset();
        // CurrentLevelNumber is zero-based: 2 opens Level3 with Car2 and puts 220 seconds on the
        // clock.
        PlayerPrefs.SetInt("CurrentLevelNumber", 2);
        // A negative balance shows as " 00 $", the same text as a zero balance, while 40 further
        // down shows as "40 $".
        PlayerPrefs.SetInt("Cash", -5);

        Game.Load("IXDEVEL_Gamepaly");

        Assert.Equal("Car2", Game.Car.name);
        // Of Level1 to Level10, only the chosen one may be active.
        Assert.Equal(new[] { "Level3" }, Enumerable.Range(1, 10).Select(i => "Level" + i).Where(Game.Active));
        Assert.Equal(" 00 $", Game.Get<Text>("CashText").text);
        Assert.Equal(220, Game.Gameplay.currentLevelTime);
        // The map canvas must follow the car that was spawned for this level.
        Assert.Same(Game.Car.transform, Game.Get<MapCanvasController>("MapCanvas").playerTransform);
        Assert.False(Game.Active("TutorialPanel"));

        // In these cases the tutorial opens only for level index 0.
        PlayerPrefs.SetInt("CurrentLevelNumber", 0);
        PlayerPrefs.SetInt("Cash", 40);
        Game.Load("IXDEVEL_Gamepaly");
        Assert.Equal("40 $", Game.Get<Text>("CashText").text);
        Assert.True(Game.Active("TutorialPanel"));
    }

    [Fact]
    public void TutorialPagesTurnWrapAndEndInTheObjective()
    {
        Game.Reset();
        Game.Load("IXDEVEL_Gamepaly");
        string[] pages = Game.Gameplay.tutrialString;

        // The tutorial opens on page 0 and right goes to page 1. Two lefts then go 1 → 0 → 2,
        // wrapping from the first page to the last.
        Game.Play("press Gameplay HitRightButton");
        Assert.Equal(pages[1], Game.Get<Text>("TutorialText").text);
        Game.Play("press Gameplay HitLeftButton", "press Gameplay HitLeftButton");
        Assert.Equal(pages[2], Game.Get<Text>("TutorialText").text);
        // Right on the last page doesn't wrap; it closes the tutorial and shows the objective.
        Game.Play("press Gameplay HitRightButton");

        Assert.False(Game.Active("TutorialPanel"));
        Assert.True(Game.Active("ObjectiveDialogue"));
    }

    [Fact]
    public void ObjectiveOkRunsTimeShowsControlsAndStartsTheTimerOnce()
    {
        Game.Reset();
        PlayerPrefs.SetInt("CurrentLevelNumber", 2);
        Game.Load("IXDEVEL_Gamepaly");
        // The car is frozen first, so the test can show that OK releases its Rigidbody.
        Game.Car.GetComponent<Rigidbody>().isKinematic = true;

        // OK is pressed twice, yet the output may hold only one InvokeRepeating line, so the timer
        // starts once.
        Game.Play("press Gameplay okButtonClicked", "press Gameplay okButtonClicked");

        Game.AssertRunning(true);
        Assert.True(Game.Active("GamePlayControls"));
        Assert.False(Game.Active("ObjectiveDialogue"));
        Assert.False(Game.Car.GetComponent<Rigidbody>().isKinematic);
        Assert.Single(Game.Output.Split('\n'), line => line.StartsWith("InvokeRepeating"));
    }

    [Fact]
    public void TimerCountsDownAndFailsTheLevelOnce()
    {
        Game.Reset();
        PlayerPrefs.SetInt("Cash", 400);
        Game.Level(2);

        // After 1.5 s the text shows the whole minutes and seconds left, as mm:ss.
        Game.Play("wait 1.5");
        Assert.Equal("03:18", Game.Get<Text>("TimerText").text);
        // Running the clock past zero fails the level. The fail music plays, 150 is taken from 400
        // and saved, and time stops.
        Game.Play("wait 199");

        Assert.True(Game.Active("LevelFailPanel"));
        Assert.Equal("LevelFail", Game.Get<AudioSource>("MusicSource").clip.name);
        Assert.Equal(250, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("250 $", Game.Get<Text>("CashText").text);
        Assert.Equal(0, Time.timeScale);
        // Time is started again to show that another second of play takes nothing more.
        Time.timeScale = 1;
        Game.Play("wait 1");
        Assert.Equal(250, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void FailingBelowZeroCashSavesZero()
    {
        Game.Reset();
        PlayerPrefs.SetInt("Cash", 100);
        Game.Level(2);
        // Just above zero, so the first tick fails the level with 100 in hand; the fine would go
        // below zero, so 0 is saved instead.
        Game.Gameplay.currentLevelTime = 0.01f;

        Game.Play("wait 0.1");

        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(" 00 $", Game.Get<Text>("CashText").text);
    }

    [Fact]
    public void PauseFreezesThePlayedCarAndResumeFreesIt()
    {
        Game.Reset();
        // The third level drives Car2. Pausing freezes that car's Rigidbody and resuming frees it.
        Game.Level(3);

        Game.Play("press Gameplay puaseButtonClicked");
        Assert.True(Host.Find("Car2").GetComponent<Rigidbody>().isKinematic);
        Assert.False(Game.Active("GamePlayControls"));
        Assert.True(Game.Active("PausePanel"));
        Game.AssertRunning(false);

        Game.Play("press Gameplay ResumeButtonClicked");
        Assert.False(Host.Find("Car2").GetComponent<Rigidbody>().isKinematic);
        Assert.True(Game.Active("GamePlayControls"));
        Assert.False(Game.Active("PausePanel"));
        Game.AssertRunning(true);
    }

    [Fact]
    public void RestartHomeAndNextLevelLoadTheirScenes()
    {
        Game.Reset();
        Game.Level(2);
        // restart reloads the gameplay scene and saves isRestarted as 1.
        Game.Play("press Gameplay restart");
        Assert.Equal("IXDEVEL_Gamepaly", Game.Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("isRestarted"));

        Game.Play("press Gameplay Home");
        Assert.Equal("IXDEVEL_MainMenu", Game.Scene);
        Game.Level(2);
        // NextLevel goes to level selection rather than straight into another level.
        Game.Play("press Gameplay NextLevel");
        Assert.Equal("IXDEVEL_LevelSelection", Game.Scene);
    }

    [Fact]
    public void TipsPanelHoldsTheGameAndPausePanelStopsAndResumesIt()
    {
        Game.Reset();
        // Level index 1 opens with the tips panel, which holds time until it is hidden.
        PlayerPrefs.SetInt("CurrentLevelNumber", 1);
        Game.Load("IXDEVEL_Gamepaly");
        Game.Play("wait 1");
        Game.AssertRunning(false);

        Game.Play("press GUIManager HideTipsPanel");
        Assert.False(Game.Active("TipsPanel"));
        Game.AssertRunning(true);

        Game.Play("press GUIManager ShowPausePanel");
        Assert.True(Game.Active("PausePanel"));
        Game.AssertRunning(false);
        Game.Play("press GUIManager HidePausePanel");
        Assert.False(Game.Active("PausePanel"));
        Game.AssertRunning(true);
    }

    [Fact]
    public void GuiButtonsLoadTheirScenesWithAnAd()
    {
        Game.Reset();
        Game.Level(2);
        Game.Play("press GUIManager RestartLevel");
        Assert.Equal("IXDEVEL_Gamepaly", Game.Scene);
        // The output order shows the interstitial ad line and then the chaping line.
        Assert.Contains("Ad: interstitial\nAndroid: chaping", Game.Output.Replace("\r", ""));

        Game.Play("press GUIManager GoToNextLevel");
        Assert.Equal("IXDEVEL_LevelSelection", Game.Scene);
        Game.Level(2);
        Game.Play("press GUIManager GotoHomeMenu");
        Assert.Equal("IXDEVEL_MainMenu", Game.Scene);
    }

    [Fact]
    public void PassengersModeAlternatesWithTheLevel()
    {
        Game.Reset();
        Game.Level(2);
        // Ten seconds off the clock make the saved time differ from the starting value.
        Game.Play("wait 10");
        float saved = Game.Gameplay.currentLevelTime;

        // Switching to passengers hides the level, saves the time left under
        // CurrentTimeLeftInGamePLay and shows the first parking spot, all without failing the
        // level.
        Game.Play("press Gameplay ChangeGameMode", "wait 0.5");
        Assert.True(Game.Active("PassengersLevel"));
        Assert.False(Game.Active("Level2"));
        Assert.Equal(saved, PlayerPrefs.GetFloat("CurrentTimeLeftInGamePLay"));
        Assert.True(Game.Active("ParkingSpot0"));
        Assert.False(Game.Active("LevelFailPanel"));

        // Back in the level, the clock is restored to within a second of the saved time and the
        // pickup marker is on the map again.
        Game.Play("press Gameplay okButtonClicked", "press Gameplay ChangeGameMode", "wait 0.5");
        Assert.True(Game.Active("Level2"));
        Assert.False(Game.Active("PassengersLevel"));
        Assert.InRange(Game.Gameplay.currentLevelTime, saved - 1, saved);
        Assert.True(Game.Get<MapMarker>("PickupPoint").isActive);

        // A restart from the passengers starts again in the level, so the next press shows them.
        Game.Play("press Gameplay ChangeGameMode", "press Gameplay restart", "press Gameplay ChangeGameMode", "wait 0.5");
        Assert.True(Game.Active("PassengersLevel"));
        // Passengers mode runs on 600 seconds, checked to one decimal place.
        Assert.Equal(600, Game.Gameplay.currentLevelTime, 1);

        // Back from a first look at the passengers at the drop, the level goes on from the drop.
        Game.Level(2);
        Game.Pickup();
        Game.VisitPassengers();
        Game.Drop();
        Assert.True(Game.Active("LevelCompletePanel"));
    }
}
