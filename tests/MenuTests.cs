using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void MainMenuOpensWithTimeAudioAndMusic()
    {
        Host.Scenes["IXDEVEL_MainMenu"] = () =>
        {
            IXDEVEL_SoundManager sound = new GameObject("SoundManager").AddComponent<IXDEVEL_SoundManager>();
            sound.soundSource = new GameObject("SoundSource").AddComponent<AudioSource>();
            sound.musicSource = new GameObject("MusicSource").AddComponent<AudioSource>();
            sound.MainMenu = new AudioClip { name = "MainMenu" };
            new GameObject("MainMenuManager").AddComponent<IXDEVEL_MainMenuManager>();
        };
        Time.timeScale = 0;
        AudioListener.pause = true;

        Host.Load("IXDEVEL_MainMenu");

        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal("MainMenu", IXDEVEL_SoundManager.Instance.musicSource.clip.name);
    }
}
