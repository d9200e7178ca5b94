/*
 * Controls the pause and tips panels and the scene-change buttons. Pausing and resuming work
 * through Time.timeScale and AudioListener.pause. Start freezes time and audio, so play stays
 * frozen until HideTipsPanel or HidePausePanel restores timeScale to 1. Home, restart and
 * next-level each show an interstitial ad, send "chaping" to the Android bridge, then load a
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IXDEVEL_GUIManager : MonoBehaviour
{
    [SerializeField] private GameObject tipsPanel;
    [SerializeField] private GameObject pausePanel;
  
    private void Start()
    {
        InitializePanels();
    }
    
    private void Update()
    {
    }

    /// <summary>
    /// Leaves tipsPanel as it is, so the frozen state lasts until a hide button is pressed.
    /// </summary>
    private void InitializePanels()
    {

        AudioListener.pause = true;
        Time.timeScale = 0f;
        pausePanel.SetActive(false);
    }

    public void ShowPausePanel()
    {
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        Time.timeScale = 0f;
        AudioListener.pause = true;
        pausePanel.SetActive(true);
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }

    public void HidePausePanel()
    {
        Time.timeScale = 1f;
        AudioListener.pause = false;
        pausePanel.SetActive(false);
    }

    public void HideTipsPanel()
    {
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        Time.timeScale = 1f;
        AudioListener.pause = false;
        tipsPanel.SetActive(false);
        // The button click sound plays first, then the gameplay track starts once time and audio
        // resume.
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.GamePlay2);
    }
    public void GotoHomeMenu()
    {
        AdsManager.instance.ShowInterstitialAd();
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
        SceneManager.LoadSceneAsync("IXDEVEL_MainMenu");
    }

    public void RestartLevel()
    {
        AdsManager.instance.ShowInterstitialAd();
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        // Reloading by the active scene's name restarts the current level from scratch.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }

    public void GoToNextLevel()
    {
        AdsManager.instance.ShowInterstitialAd();
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
       
        SceneManager.LoadSceneAsync("IXDEVEL_LevelSelection");
    }
}
