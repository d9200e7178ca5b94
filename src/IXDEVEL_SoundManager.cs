/*
 * Plays every game sound and music clip through two AudioSources reached by a static Instance set
 * in Awake. Button clicks use soundSource. Every other id goes to musicSource, so a new music clip
 * replaces the one playing. For example, LevelFail cuts off the looping GamePlay2 track.
 */
using UnityEngine;

public class IXDEVEL_SoundManager : MonoBehaviour
{
    public AudioClip button, MainMenu, GamePlay2, PanelsClip, LevelComplete, LevelFail;
    public AudioClip serviceStation, femaleThanku, maleThanku;


    public AudioSource soundSource, musicSource;

    public enum NameOfSounds
    {
        Button,
        MainMenu,
        GamePlay2,
        PanelsClip,
        LevelComplete,
        LevelFail,
        Cutter,
        ServiceStation,
        FemaleThanku,
        MaleThanku
    };

    /// <summary>
    /// Instance is always the most recently awoken manager. soundInstance keeps the first one, and
    /// PlaySound uses Instance.
    /// </summary>
    public static IXDEVEL_SoundManager Instance;
    public static IXDEVEL_SoundManager soundInstance;


    private void Awake()
    {
        Instance = this;
        if (soundInstance == null)
        {
            soundInstance = this;
        }
    }

    /// <summary>
    /// Looped ids (MainMenu, GamePlay2 and PanelsClip) keep playing until another music id replaces
    /// them. Cutter has no case and plays nothing.
    /// </summary>
    public static void PlaySound(NameOfSounds id)
    {
        switch (id)
        {
            case NameOfSounds.Button:
                Instance.playSound(Instance.button, 1, false);
                break;
            case NameOfSounds.MainMenu:
                Instance.playMusic(Instance.MainMenu, 1, true);
                break;
            case NameOfSounds.GamePlay2:
                Instance.playMusic(Instance.GamePlay2, 1, true);
                break;
            case NameOfSounds.PanelsClip:
                Instance.playMusic(Instance.PanelsClip, 1, true);
                break;
            case NameOfSounds.LevelComplete:
                Instance.playMusic(Instance.LevelComplete, 1, false);
                break;
            case NameOfSounds.LevelFail:
                Instance.playMusic(Instance.LevelFail, 1, false);
                break;
            case NameOfSounds.ServiceStation:
                Instance.playMusic(Instance.serviceStation, 1, false);
                break;
            case NameOfSounds.FemaleThanku:
                Instance.playMusic(Instance.femaleThanku, 1, false);
                break;
            case NameOfSounds.MaleThanku:
                Instance.playMusic(Instance.maleThanku, 1, false);
                break;
        }
    }

    /// <summary>
    /// Setting clip and then calling Play restarts the source. A second click before the first
    /// finishes therefore cuts it off.
    /// </summary>
    void playSound(AudioClip sound, float volume, bool isLoop)
    {
        soundSource.clip = sound;
        soundSource.volume = volume;
        soundSource.loop = isLoop;
        soundSource.Play();
    }

    void playMusic(AudioClip sound, float volume, bool isLoop)
    {
        musicSource.clip = sound;
        musicSource.volume = volume;
        musicSource.loop = isLoop;
        musicSource.Play();
    }
}
