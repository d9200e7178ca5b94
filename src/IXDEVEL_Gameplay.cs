/*
 * Runs one gameplay scene. Start reads the chosen level index from PlayerPrefs, turns on only that
 * level's root and vehicle, and loads its time limit. On level 0 it also opens the tutorial.
 * Update counts the limit down every frame and fails the level once when it drops below zero.
 * Update also aims the guidance arrow at the first service station when enough cash is saved and
 * isDirtyTexture is 0. Button handlers pause, resume, restart or leave by switching
 * Time.timeScale, the vehicle's Rigidbody and UI panels. State is shared with other scripts
 * through PlayerPrefs keys such as CurrentLevelNumber, Cash, isDirtyTexture and
 * ServiceStationIndex.
 */
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IXDEVEL_Gameplay : MonoBehaviour
{
    public int levelNumber = 1;
    /// <summary>
    /// Seconds remaining. Start replaces the Inspector value with timeLeft[currentLevel], and
    /// ShowPassengers and HidePassengers swap it.
    /// </summary>
    public float currentLevelTime = 300;
    public GameObject[] startPoints;
    public GameObject[] allServiceStations;
    public IXDEVEL_ArrowDirection[] arrowDirectionScript;
    public Text[] ServiceStationText;
    public GameObject servstattexGameobject, servStatPrefabForDot;
    public GameObject[] Levels;
    public GameObject[] CurrentLevelVehicle;
    public Transform[] outsidSpawnPosition;
    public GameObject[] serviceStationDialogueBox;
    public GameObject mapCanvasControllerTranform;

    [Header("[Tutorial Panel]")] public GameObject tutorialDialogueBox;
    public Text tutorialText;
    public string[] tutrialString;
    private int tutrialStringIndex;

    //Panels
    [Header("[Other Panels]")] public GameObject PuaseDailogue;
    public GameObject GamePlayControls, Levelfail, objectiveDialogue;
    public Text currentCash;
    public GameObject mainCamera;
    [Header("[Time Counter Components]")] public Text timerText;
    /// <summary>
    /// Time limits in seconds, indexed by level number, so there must be one entry per playable
    /// level.
    /// </summary>
    public float[] timeLeft;
    private int currentLevel;
    private int currentParkingNo;
    private int specialMissioniNo;
    /// <summary>
    /// When set, the Inspector levelNumber replaces the level saved by level selection.
    /// </summary>
    public bool isTestingModeOn;
    /// <summary>
    /// These flags are static, so they outlive a scene reload. Start therefore resets isTimeStarted
    /// itself.
    /// </summary>
    public static bool isTimeStarted;
    public static bool gameOverFall;
    /// <summary>
    /// Makes sure LevelFailed runs only once, although Update keeps seeing a negative time after
    /// failure.
    /// </summary>
    bool isTimeEnded;


    // Start is called before the first frame update
    void Start()
    {
        AudioListener.pause = false;
        // Every play starts with isDirtyTexture at 1. The station prompt in Update and the
        // loop-back branch in IXDEVEL_StopHandlerScript act only after something sets it to 0.
        PlayerPrefs.SetInt("isDirtyTexture", 1);
        for (int i = 0; i < allServiceStations.Length; i++)
        {
            allServiceStations[i].GetComponent<IXDEVEL_CleanTextures>().StopServiceAnimation();
        }

        // A 0-based index stored by IXDEVEL_LevelSelectionManager.LevelClicked. It indexes
        // timeLeft, CurrentLevelVehicle and Levels.
        currentLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
        isTimeStarted = false;
        isTimeEnded = false;
        // Each play starts in the level, so ChangeGameMode's first press shows the passengers.
        PlayerPrefs.SetInt("TestNo", 0);
        Time.timeScale = 1.0f;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.GamePlay2);
        if (isTestingModeOn)
        {
            currentLevel = levelNumber;
            
        }

        int totalcash = PlayerPrefs.GetInt("Cash", 0);
        // A negative saved balance is never shown as a number; it displays as " 00 $".
        if (totalcash >= 0)
        {
            currentCash.text = totalcash.ToString() + " $";
        }
        else
        {
            currentCash.text = " 00 $";
        }

        currentLevelTime = timeLeft[currentLevel];

        // Shows the level number only until the first Update, which rewrites timerText as mm:ss
        // every frame.
        timerText.text = currentLevel.ToString("0");

        //activate current player vehicle
        for (int i = 0; i < CurrentLevelVehicle.Length; i++)
        {
            CurrentLevelVehicle[i].SetActive(false);
        }

        // Every vehicle is disabled first, so exactly one vehicle, the one at currentLevel, stays
        // active.
        CurrentLevelVehicle[currentLevel].SetActive(true);
        mapCanvasControllerTranform.SetActive(false);
        mapCanvasControllerTranform.GetComponent<MapCanvasController>().playerTransform =
            CurrentLevelVehicle[currentLevel].transform;
        mapCanvasControllerTranform.SetActive(true);

        // Both branches leave only Levels[currentLevel] active. Level 0 also opens the tutorial,
        // which freezes time.
        if (currentLevel == 0)
        {
            for (int i = 0; i < Levels.Length; i++)
            {
                if (i == currentLevel)
                {
                    Levels[i].SetActive(true);
                }
                else
                {
                    Levels[i].SetActive(false);
                }
            }

            ShowTutorial();
        }
        else
        {
            for (int i = 0; i < Levels.Length; i++)
            {
                if (i == currentLevel)
                {
                    Levels[i].SetActive(true);
                }
                else
                {
                    Levels[i].SetActive(false);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown uses the scaled Time.deltaTime, so it stops whenever timeScale is 0
        // (pause, tutorial, objective or failure).
        TimeLeft();
        // For example, a 300-second limit crosses below zero after 300 unpaused seconds. The level
        // then fails once, and isTimeEnded blocks any repeat.
        if (currentLevelTime < 0 && isTimeEnded == false)
        {
            LevelFailed();
            isTimeEnded = true;
        }

        // Checked every frame from PlayerPrefs. For example, Cash 520 with isDirtyTexture 0
        // redirects the arrow, enables the station marker and text, and rewrites every station
        // label.
        if (PlayerPrefs.GetInt("Cash") >= 500 && PlayerPrefs.GetInt("isDirtyTexture", 1) == 0)
        {
            arrowDirectionScript[currentLevel].lookAtGameObject.transform.position =
                allServiceStations[0].transform.position;
            arrowDirectionScript[currentLevel].lookAtGameObject.transform.eulerAngles
                = allServiceStations[0].transform.eulerAngles;
            servstattexGameobject.SetActive(true);
            servStatPrefabForDot.GetComponent<MapMarker>().isActive = true;
            for (int i = 0; i < ServiceStationText.Length; i++)
            {
                ServiceStationText[i].text = "到服务站清洗车辆";
            }
        }
    }


    public void puaseButtonClicked()
    {
        // A kinematic Rigidbody stops the vehicle being moved by physics while the pause panel is
        // open. ResumeButtonClicked clears it again.
        CurrentLevelVehicle[currentLevel].GetComponent<Rigidbody>().isKinematic = true;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        GamePlayControls.SetActive(false);
        PuaseDailogue.SetActive(true);
        // Zero timeScale also stops the countdown, because TimeLeft then subtracts a deltaTime of
        // 0.
        Time.timeScale = 0.0f;
        AudioListener.pause = true;
    }

    public void ResumeButtonClicked()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        GamePlayControls.SetActive(true);
        PuaseDailogue.SetActive(false);
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.GamePlay2);
        // Undoes the freeze set in puaseButtonClicked, after the controls and music are restored.
        CurrentLevelVehicle[currentLevel].GetComponent<Rigidbody>().isKinematic = false;
    }

    public void restart()
    {
        Time.timeScale = 1;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        // Marks the reload as a restart. LevelFailed sets the same key back to 0.
        PlayerPrefs.SetInt("isRestarted", 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Home()
    {
        // timeScale is reset before leaving, because a paused or failed scene left it at 0.
        Time.timeScale = 1;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("IXDEVEL_MainMenu");
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }

    public void NextLevel()
    {
        Time.timeScale = 1;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        SceneManager.LoadSceneAsync("IXDEVEL_LevelSelection");
    }

    public void okButtonClicked()
    {
        Time.timeScale = 1.0f;
        AudioListener.pause = false;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        objectiveDialogue.SetActive(false);
        GamePlayControls.SetActive(true);
        // The static flag ensures that timeChekker's repeating invoke is scheduled once per scene,
        // even if OK is pressed for several objectives.
        if (!isTimeStarted)
        {
            isTimeStarted = true;
            InvokeRepeating("timeChekker", 0, 1);
        }


        // Releases the vehicle, which stays kinematic if it was frozen by pause.
        CurrentLevelVehicle[currentLevel].GetComponent<Rigidbody>().isKinematic = false;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.GamePlay2);
    }


    void LevelFailed()
    {
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.LevelFail);
        PlayerPrefs.SetInt("isRestarted", 0);
        Debug.Log("level Failed in GAmeplay");
        Levelfail.SetActive(true);
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
        // Failure costs 150. For example, Cash 100 becomes -50, which is then stored as 0 and
        // shown as " 00 $".
        int totalcash = PlayerPrefs.GetInt("Cash");
        totalcash -= 150;
        PlayerPrefs.SetInt("Cash", totalcash);
        if (totalcash >= 0)
        {
            currentCash.text = totalcash.ToString() + " $";
        }
        else
        {
            PlayerPrefs.SetInt("Cash", 0);
            currentCash.text = " 00 $";
        }

        // Freezes the scene behind the fail panel. The restart, Home and NextLevel handlers all
        // set timeScale back to 1.
        Time.timeScale = 0.0f;
    }

    public void TimeLeft()
    {
        currentLevelTime -= Time.deltaTime;
        TimeInMinutes(currentLevelTime);
    }

    void TimeInMinutes(float time)
    {
        // For example, 125.7 seconds gives 5 seconds and 2 minutes, displayed as "02:05". The % 60
        // on minutes wraps any time of an hour or more.
        int seconds = (int) (time % 60);
        int minutes = (int) (time / 60) % 60;

        timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }


    IEnumerator disbaleAudioListner(float delay)
    {
        yield return new WaitForSeconds(delay);
    }

    IEnumerator ShowPassengers()
    {
        // Saves the remaining time so HidePassengers can restore it. Meanwhile the passenger view
        // runs on a fresh 600-second limit.
        PlayerPrefs.SetFloat("CurrentTimeLeftInGamePLay", currentLevelTime);
        currentLevelTime = 600;
        timerText.text = currentLevel.ToString("0");
        currentLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
        currentParkingNo = PlayerPrefs.GetInt("CurrentParkingNumber");
        currentParkingNo = PlayerPrefs.GetInt("CurrentParkingNumber", 0);
        // The last entry of Levels serves as the passenger view. Its stop marker at the saved
        // parking number is shown, and the current level's marker at that number is hidden.
        Levels[Levels.Length - 1].SetActive(true);
        Levels[Levels.Length - 1].GetComponent<IXDEVEL_StopHandlerScript>().SequenceViseStops[currentParkingNo]
            .GetComponent<MapMarker>().isActive = true;
        Levels[currentLevel].GetComponent<IXDEVEL_StopHandlerScript>().SequenceViseStops[currentParkingNo]
            .GetComponent<MapMarker>().isActive = false;
        // Uses a real-time wait so the switch still finishes when timeScale is 0. The current
        // level is hidden only after the passenger view is active.
        yield return new WaitForSecondsRealtime(.5f);
        Levels[currentLevel].SetActive(false);
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.GamePlay2);
    }

    /// <summary>
    /// Reverses ShowPassengers: restores the saved time, re-activates the current level at its
    /// current stop and hides the last level.
    /// </summary>
    IEnumerator HidePassengers()
    {
        // Restores the time saved by ShowPassengers, so time spent in the passenger view does not
        // count against the level.
        currentLevelTime = PlayerPrefs.GetFloat("CurrentTimeLeftInGamePLay");
        timerText.text = currentLevel.ToString("0");
        currentLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
        // The stop index comes from the level's own IXDEVEL_StopHandlerScript, not from the
        // CurrentParkingNumber key that ShowPassengers used.
        currentParkingNo = Levels[currentLevel].GetComponent<IXDEVEL_StopHandlerScript>().currentIndex;
        Debug.Log("Current Level: " + currentLevel);
        Debug.Log("Current Parking: " + currentParkingNo);
        Levels[currentLevel].SetActive(true);

        Levels[currentLevel].GetComponent<IXDEVEL_StopHandlerScript>().currentIndex = currentParkingNo;
        Levels[currentLevel].GetComponent<IXDEVEL_StopHandlerScript>().SequenceViseStops[currentParkingNo]
            .GetComponent<MapMarker>().isActive = true;
        // Hides the passenger-view marker at the level's stop index. The marker is then disabled
        // half a second later along with the view.
        Levels[Levels.Length - 1].GetComponent<IXDEVEL_StopHandlerScript>().SequenceViseStops[currentParkingNo]
            .GetComponent<MapMarker>().isActive = false;
        yield return new WaitForSecondsRealtime(.5f);
        Levels[Levels.Length - 1].SetActive(false);
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.GamePlay2);
    }

    public void ChangeGameMode()
    {
        int testNo = PlayerPrefs.GetInt("TestNo", 0);
        // The saved counter alternates the modes, starting with ShowPassengers when TestNo is 0.
        if (testNo % 2 == 0)
        {
            StartCoroutine(ShowPassengers());
        }
        else if (testNo % 2 != 0)
        {
            StartCoroutine(HidePassengers());
        }

        // TestNo is stored in PlayerPrefs, so every call flips the next mode: 0 shows, 1 hides, 2
        // shows, and so on.
        testNo++;
        PlayerPrefs.SetInt("TestNo", testNo);
    }


    //////after washing for moving out of the wash station////
    public void OutOfTheWashStation()
    {
        // Index set by IXDEVEL_SetServicestationIndex when the player entered a station trigger; it
        // indexes outsidSpawnPosition.
        int serviceStationIndex = PlayerPrefs.GetInt("ServiceStationIndex");

        // Places the vehicle at the exit transform of the station it entered. outsidSpawnPosition
        // must therefore have an entry for every station index.
        CurrentLevelVehicle[currentLevel].transform.position = outsidSpawnPosition[serviceStationIndex].position;
        CurrentLevelVehicle[currentLevel].transform.eulerAngles = outsidSpawnPosition[serviceStationIndex].eulerAngles;
        for (int i = 0; i < serviceStationDialogueBox.Length; i++)
        {
            serviceStationDialogueBox[i].SetActive(false);
        }

        // Resets every station, not only the one used: the service animation stops and each
        // station's parking prefab is shown again.
        for (int i = 0; i < allServiceStations.Length; i++)
        {
            allServiceStations[i].GetComponent<IXDEVEL_CleanTextures>().StopServiceAnimation();
            allServiceStations[i].GetComponent<IXDEVEL_CleanTextures>().parkingPrefab.SetActive(true);
        }

        // Unfreezes the game in case the service left timeScale at 0.
        Time.timeScale = 1;
        currentLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
        currentParkingNo = Levels[currentLevel].GetComponent<IXDEVEL_StopHandlerScript>().currentIndex;
        Levels[currentLevel].SetActive(true);

        // Resumes the stop sequence at the level's current stop rather than from the start.
        Levels[currentLevel].GetComponent<IXDEVEL_StopHandlerScript>().currentIndex = currentParkingNo;
        // Marks the resumed stop on the map, so the objective continues from where the player left
        // off.
        Levels[currentLevel].GetComponent<IXDEVEL_StopHandlerScript>().SequenceViseStops[currentParkingNo]
            .GetComponent<MapMarker>().isActive = true;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.GamePlay2);
    }

    void ArrowsController()
    {
    }

    void SteeringWheelController()
    {
    }

    public void ActivServiceStation()
    {
        // Stations are picked by level index here, while Update always uses station 0.
        // allServiceStations therefore needs an entry for every level.
        allServiceStations[currentLevel].GetComponent<IXDEVEL_CleanTextures>().CarServiceAnimation();
    }


    public void HitRightButton()
    {
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);


        // Moving past the last string ends the tutorial. For example, with 3 strings, pressing
        // right at index 2 makes it 3, which equals Length, so SkipTutrial runs.
        tutrialStringIndex++;

        if (tutrialStringIndex == tutrialString.Length)
        {
            SkipTutrial();
            return;
        }
        
        print("最后一次");

        tutorialText.text = tutrialString[tutrialStringIndex];
    }

    public void HitLeftButton()
    {
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);

        // Going left from the first string wraps around. For example, with 3 strings, index 0
        // becomes -1 and then 2.
        tutrialStringIndex--;
        if (tutrialStringIndex < 0)
        {
            tutrialStringIndex = tutrialString.Length - 1;
        }

        tutorialText.text = tutrialString[tutrialStringIndex];
    }

    public void SkipTutrial()
    {
        tutorialDialogueBox.SetActive(false);
        // Replaces the tutorial with the objective dialogue. Time stays frozen until
        // okButtonClicked sets timeScale back to 1.
        objectiveDialogue.SetActive(true);
    }

    public void ShowTutorial()
    {
        // Freezes the scene while the tutorial opens at its first string. tutrialStringIndex
        // starts at 0 in each new scene.
        Time.timeScale = 0;
        objectiveDialogue.SetActive(false);
        tutorialDialogueBox.SetActive(true);
        tutorialText.text = tutrialString[0];
    }
}
