/*
 * Builds the level select screen. It first locks every level button, then unlocks as many as
 * TotalLevelUnlocked allows. A click stores the chosen level's 0-based index and loads the
 * gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IXDEVEL_LevelSelectionManager : MonoBehaviour
{
    public GameObject[] lockImages;
    public Button[] levelSlidesButtons;
    public GameObject loadingScreen;

    private int totalUnlockedLevel;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1.0f;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.MainMenu);
        loadingScreen.SetActive(false);
        InactiveAllButtons();
        // Order matters: InactiveAllButtons locks everything, then CheckUnlockedLevels reopens
        // only the allowed levels.
        CheckUnlockedLevels();
        AdsManager.instance.RequestBanner();
    }

    void CheckUnlockedLevels()
    {
        // Defaults to 1, so the first level is always open on a fresh install.
        totalUnlockedLevel = PlayerPrefs.GetInt("TotalLevelUnlocked", 1);
        // Bounded by lockImages too, so a stored count larger than the number of slides cannot go
        // past the end of the array.
        for (int i = 0; i < totalUnlockedLevel && i < lockImages.Length; i++)
        {
            lockImages[i].SetActive(false);
            levelSlidesButtons[i].interactable = true;
        }

        for (int i = 0; i < levelSlidesButtons.Length; i++)
        {
            if (i >= totalUnlockedLevel)
            {
                levelSlidesButtons[i].interactable = false;
            }
        }
    }

    void InactiveAllButtons()
    {
        for (int i = 0; i < lockImages.Length; i++)
        {
            lockImages[i].SetActive(true);
            levelSlidesButtons[i].interactable = false;
        }
    }

    public void LevelClicked(int index)
    {
        // Buttons pass 1-based numbers. For example, the third button passes 3 and stores 2, which
        // Gameplay uses directly as an array index.
        index--;
        PlayerPrefs.SetInt("CurrentLevelNumber", index);
        loadingScreen.SetActive(true);
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        SceneManager.LoadSceneAsync("IXDEVEL_Gamepaly");

        AdsManager.instance.ShowInterstitialAd();
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }

    public void Home()
    {
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        SceneManager.LoadSceneAsync("IXDEVEL_MainMenu");
    }
}
