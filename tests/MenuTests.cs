/*
 * Loads the main menu and the level selection scene and checks several things: time, audio and
 * music on entry, the sounds and ads each button logs, the store links, and how the saved count of
 * unlocked levels sets the ten level buttons. Output is compared with carriage returns removed, so
 * the checks depend only on line feeds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu and level selection.</summary>
public class MenuTests
{
    [Fact]
    public void MainMenuOpensWithTimeAudioAndMusic()
    {
        Game.Reset();
        // Time and audio are stopped beforehand so the test can see the menu start both again.
        Time.timeScale = 0;
        AudioListener.pause = true;

        Game.Load("IXDEVEL_MainMenu");

        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal("MainMenu", Game.Get<AudioSource>("MusicSource").clip.name);
    }

    [Fact]
    public void LevelSelectionButtonLoadsItWithAnAd()
    {
        Game.Reset();
        Game.Load("IXDEVEL_MainMenu");

        Game.Play("press MainMenuManager LevelSelection");

        Assert.Equal("IXDEVEL_LevelSelection", Game.Scene);
        // The button sound comes first, then the interstitial ad, then the chaping call, in that
        // order.
        Assert.Contains("Sound: button\nAd: interstitial\nAndroid: chaping", Game.Output.Replace("\r", ""));
    }

    [Fact]
    public void RateUsOpensTheStorePageAndMoreAppsItsEmptyUrl()
    {
        Game.Reset();
        Game.Load("IXDEVEL_MainMenu");

        Game.Play("press MainMenuManager RateUs", "press MainMenuManager MoreApps");

        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=" + Application.identifier, Game.Output);
        // MoreApps is pressed last, so the output ends with its line, which has nothing after the
        // prefix.
        Assert.EndsWith("Open URL: ", Game.Output.TrimEnd('\r', '\n'));
    }

    [Fact]
    public void LevelSelectionUnlocksTheSavedNumberOfLevels()
    {
        Game.Reset();
        PlayerPrefs.SetInt("TotalLevelUnlocked", 3);

        Game.Load("IXDEVEL_LevelSelection");

        // Buttons 1 to 3 can be used and carry no lock; buttons 4 to 10 are locked.
        for (int level = 1; level <= 10; level++)
        {
            Assert.Equal(level <= 3, Game.Get<Button>("Level" + level + "Button").interactable);
            Assert.Equal(level > 3, Game.Active("Level" + level + "Lock"));
        }
        Assert.Contains("Ad: banner", Game.Output);
    }

    [Fact]
    public void LevelSelectionDefaultsToOneLevelAndStopsAtItsLockImages()
    {
        Game.Reset();
        // With no TotalLevelUnlocked saved, exactly one level is open.
        Game.Load("IXDEVEL_LevelSelection");
        Assert.True(Game.Get<Button>("Level1Button").interactable);
        Assert.False(Game.Get<Button>("Level2Button").interactable);

        // 12 is more than the number of buttons: all ten open, and the tenth loses its lock.
        PlayerPrefs.SetInt("TotalLevelUnlocked", 12);
        Game.Load("IXDEVEL_LevelSelection");
        Assert.True(Game.Get<Button>("Level10Button").interactable);
        Assert.False(Game.Active("Level10Lock"));
    }

    [Fact]
    public void ChoosingALevelSavesItZeroBasedAndLoadsGameplay()
    {
        Game.Reset();
        Game.Load("IXDEVEL_LevelSelection");

        // The button number is one-based and is saved one lower, so 3 stores 2.
        Game.Play("press LevelSelectionManager LevelClicked 3");

        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevelNumber"));
        Assert.Equal("IXDEVEL_Gamepaly", Game.Scene);
        Assert.Contains("Ad: interstitial\nAndroid: chaping", Game.Output.Replace("\r", ""));
        Game.Load("IXDEVEL_LevelSelection");
        Game.Play("press LevelSelectionManager Home");
        Assert.Equal("IXDEVEL_MainMenu", Game.Scene);
    }
}
