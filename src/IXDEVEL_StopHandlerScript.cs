/*
 * Walks the player through an ordered list of stops for one level, showing only the current stop
 * and aiming the level's arrow at it. Each new stop freezes time with the objective dialogue open.
 * After the last stop, the isDirtyTexture key decides the next step. At 0 the sequence restarts
 * and the pickup and drop points are reset. At 1 the level completes, paying cash and possibly
 * unlocking the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IXDEVEL_StopHandlerScript : MonoBehaviour
{
    public GameObject[] SequenceViseStops;
    public IXDEVEL_ArrowDirection[] arrowDirectionScript;
    public GameObject[] currentVehicle;
    public GameObject[] civilionPickupscripts;
    public GameObject[] civilionDropScripts;
    public Text currentCash;
    public GameObject LevelComplete;
    public GameObject rccMainCamera;
    public GameObject Controls;
    public GameObject objectiveDialogue;
    public Text objectiveText;
    public string[] ObjectiveString;
    /// <summary>
    /// Index into SequenceViseStops of the active stop. It is public because IXDEVEL_Gameplay reads
    /// and rewrites it when returning from the passenger view or a station.
    /// </summary>
    public int currentIndex;
    public int currentLevel;


    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        currentIndex = 0;
        currentLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
        // A level with no stops skips activation and does not pause time on start.
        if (SequenceViseStops.Length != 0)
        {
            ActivateCurrentStop(currentIndex);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// Turns on the stop at index and turns every other stop off. It also moves the arrow's target
    /// to that stop and pauses time with the objective shown. An index outside the array leaves all
    /// stops off and time running.
    /// </summary>
    public void ActivateCurrentStop(int index)
    {
        for (int i = 0; i < SequenceViseStops.Length; i++)
        {
            if (i == index)
            {
                SequenceViseStops[i].SetActive(true);
                arrowDirectionScript[currentLevel].lookAtGameObject.transform
                        .position =
                    SequenceViseStops[i]
                        .transform
                        .position;
                arrowDirectionScript[currentLevel].lookAtGameObject.transform
                        .eulerAngles =
                    SequenceViseStops[i]
                        .transform
                        .eulerAngles;
                objectiveDialogue.SetActive(true);
                Time.timeScale = 0;
            }
            else
            {
                SequenceViseStops[i].SetActive(false);
            }
        }
    }

    public void ActivateNewSpot()
    {
        // For example, with 3 stops, index 1 becomes 2 and the next stop opens. Index 2 becomes 3,
        // equal to Length, so the end-of-sequence branch runs.
        currentIndex++;
        print("在这呢");
        if (SequenceViseStops.Length > currentIndex)
        {
            ActivateCurrentStop(currentIndex);     
        }
        else if (currentIndex == SequenceViseStops.Length)
        {
            int isDirtyTexture = PlayerPrefs.GetInt("isDirtyTexture");
            if (isDirtyTexture == 0)
            {
                // With isDirtyTexture 0 the route restarts at stop 0. The level's pickup point is
                // turned back on and its parked and filled flags are cleared, so the passenger
                // loop can repeat.
                currentIndex = 0;
                ActivateCurrentStop(currentIndex);
                currentVehicle[currentLevel].SetActive(true);
                civilionPickupscripts[currentLevel].GetComponent<IXDEVEL_Pick_Civilian_Point>().TurnOnCivilion();
                civilionPickupscripts[currentLevel].GetComponent<IXDEVEL_Pick_Civilian_Point>().isParkingFill = false;
                civilionPickupscripts[currentLevel].GetComponent<IXDEVEL_Pick_Civilian_Point>().mt[civilionPickupscripts[currentLevel].GetComponent<IXDEVEL_Pick_Civilian_Point>().randomInt]
                    .Isparked = false;
                currentVehicle[currentLevel].SetActive(true);
                civilionDropScripts[currentLevel].GetComponent<IXDEVEL_Drop_paarking>().currentVehicle.SetActive(true);
                civilionDropScripts[currentLevel].GetComponent<IXDEVEL_Drop_paarking>().isParkingFill = false;
            }
            else if (isDirtyTexture == 1)
            {
                // A zero-second wait runs showGameOver on a later frame instead of inside this
                // call.
                StartCoroutine(GameCompleted());
            }
        }
    }

    IEnumerator GameCompleted()
    {
        yield return new WaitForSeconds(0);
        showGameOver();
    }

    public void showGameOver()
    {
        Controls.SetActive(false);
        int totalcash = PlayerPrefs.GetInt("Cash");
        // Completion always pays 325. The negative branch below can only show if the saved cash
        // was below -325.
        totalcash += 325;
        PlayerPrefs.SetInt("Cash", totalcash);
        if (totalcash >= 0)
        {
            currentCash.text = totalcash.ToString() + " $";
        }
        else
        {
            currentCash.text = " 00 $";
        }

        int nextLevel = PlayerPrefs.GetInt("CurrentLevelNumber", 0);
        int totalLevelUnlocked = PlayerPrefs.GetInt("TotalLevelUnlocked", 1);
        nextLevel++;
        // Unlocks one more level only when the finished level is the newest unlocked one, up to
        // 10. For example, finishing index 2 with 3 unlocked makes nextLevel 3, so the count
        // becomes 4. Replaying index 0 then leaves it unchanged.
        if (totalLevelUnlocked <= nextLevel && totalLevelUnlocked < 10)
        {
            totalLevelUnlocked++;
            PlayerPrefs.SetInt("TotalLevelUnlocked", totalLevelUnlocked);
        }

        // Freezes the scene behind the level complete panel. Its buttons in IXDEVEL_Gameplay reset
        // timeScale when leaving.
        Time.timeScale = 0;
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.LevelComplete);
        LevelComplete.SetActive(true);
    }

    IEnumerator DelayInTimeforLevelCompleteSound(float delay)
    {
        yield return new WaitForSeconds(delay);
    }
}
