/*
 * Main menu scene. It restores normal time and audio on entry and routes its buttons to level
 * selection or to the app's store page.
 */
using UnityEngine;
using  UnityEngine.SceneManagement;

public class IXDEVEL_MainMenuManager : MonoBehaviour

{
    public GameObject mainMenuPanel;

    // Start is called before the first frame update
    void Start()
    {
        // Gameplay can exit with timeScale at 0 and the AudioListener paused, so both are restored
        // here.
        Time.timeScale = 1;
        AudioListener.pause = false;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.MainMenu);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void LevelSelection()
    {
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        SceneManager.LoadSceneAsync("IXDEVEL_LevelSelection");
        AdsManager.instance.ShowInterstitialAd();
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }

    public void MoreApps()
    {
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        Application.OpenURL(string.Empty);
    }

    public void RateUs()
    {
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        // Builds the store page address from Application.identifier, so it follows whatever bundle
        // id the build uses.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
}
