/*
 * Handles the drop-off point of a pick-and-drop run. On Start it reads the level and the random
 * index that the pick-up point saved in PlayerPrefs, then moves itself to the matching drop
 * location and aims the level's arrow at it. While the player stays inside the trigger, a UI image
 * fills. When it is full, the code plays a thank-you voice chosen by the stored passenger index,
 * pays cash into PlayerPrefs, hides the vehicle and asks the parent's stop handler to activate the
 * next spot. Leaving the trigger shows the map marker again and resets the image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IXDEVEL_Drop_paarking : MonoBehaviour
{

    public IXDEVEL_PlayDustParticles[] stopDustParticles;

    private float fillAmount;
    public bool isParkingFill;
    public bool isFinalPoint;
    public Text currentCash;
    public Image parkingImage;
    public GameObject parentObject;
    public IXDEVEL_Gameplay gamePlayScript;
    public GameObject[] mapmarker;
    public Transform[] dropLocations;
    public Transform[] arrowDirection;
    private int rand;
    private int currentLevel;
    public GameObject currentVehicle;
    public GameObject CurrentVehicleSpawnPositionForDrop;
    private int currentParking;

    // Use this for initialization
    void Start()
    {
       
        resetParkingImage();
        currentLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
        // rand indexes mapmarker and dropLocations and must match the index the pick-up point
        // stored, while currentLevel indexes arrowDirection.
        rand = PlayerPrefs.GetInt("RandomIntforPickandDrop");
        mapmarker[rand].SetActive(true);
        arrowDirection[currentLevel].GetComponent<IXDEVEL_ArrowDirection>().lookAtGameObject = dropLocations[rand];
        transform.position = dropLocations[rand].position;
        transform.eulerAngles = dropLocations[rand].eulerAngles;
        currentVehicle.SetActive(true);
        // The index comes from the parent's stop handler and is saved as CurrentParkingNumber for
        // other scripts to read.
        currentParking = transform.parent.GetComponent<IXDEVEL_StopHandlerScript>().currentIndex;
        PlayerPrefs.SetInt("CurrentParkingNumber", currentParking);
        currentVehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
        for (int i = 0; i < stopDustParticles.Length; i++)
        {
            stopDustParticles[i].StopAllParticles();
        }

    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// Runs every physics step while a collider is inside, so the fill grows gradually instead of
    /// all at once.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            mapmarker[rand].GetComponent<MapMarker>().isActive = false;
            parkingImage.gameObject.SetActive(true);
            // At 0.3 per second the image goes from 0 to 1 in about 3.3 seconds, for example about
            // 0.006 per step at a 0.02 second fixed step.
            if (parkingImage.fillAmount < 1f && !isParkingFill)
            {
                parkingImage.fillAmount += Time.deltaTime * 0.3f;

            }
            else
            {
                if (!isParkingFill)
                {
                    // The flag latches completion so the voice and payout run only once; nothing
                    // in this class sets it back to false.
                    isParkingFill = true;
                    int index;
                    // ThankUindex is written by the pick-up point: 0 plays the male voice, 1 the
                    // female one, and any other value plays nothing.
                    index = PlayerPrefs.GetInt("ThankUindex");
                    if (index == 0)
                    {
                        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.MaleThanku);
                    }
                    else if (index == 1)
                    {
                        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.FemaleThanku);
                    }
                    // A value of 0 pays 200 and 1 pays 250, so 1000 cash becomes 1250 and shows
                    // "1250 $"; any other value pays nothing and leaves the text unchanged.
                    int isDirty = PlayerPrefs.GetInt("isDirtyTexture");
                    if (isDirty == 0)
                    {
                        int playerbalance = PlayerPrefs.GetInt("Cash");
                        playerbalance += 200;
                        PlayerPrefs.SetInt("Cash", playerbalance);

                        if (playerbalance >= 0)
                        {
                            currentCash.text = playerbalance.ToString() + " $";
                        }
                        else
                        {
                            // A negative balance is shown as " 00 $" instead of a minus amount.
                            currentCash.text = " 00 $";
                        }
                    }
                    else if (isDirty == 1)
                    {
                        int playerbalance = PlayerPrefs.GetInt("Cash");
                        playerbalance += 250;
                        PlayerPrefs.SetInt("Cash", playerbalance);

                        if (playerbalance >= 0)
                        {
                            currentCash.text = playerbalance.ToString() + " $";
                        }
                        else
                        {
                            currentCash.text = " 00 $";
                        }
                    
                   }
                    
                    // Hiding the vehicle and clearing the image happen before SwapSpots hands
                    // control to the next spot.
                    currentVehicle.SetActive(false);
                    resetParkingImage();
                    SwapSpots();
                }

            }

        }

    }
    void OnTriggerExit(Collider other)
    {
            // This runs for any collider that leaves, not only the player, while the image reset
            // below is limited to the player.
            mapmarker[rand].GetComponent<MapMarker>().isActive = true;
        if (other.gameObject.tag.Equals("Player")) {
            resetParkingImage();
        }
    }

    void resetParkingImage()
    {
        parkingImage.fillAmount = 0f;
        parkingImage.gameObject.SetActive(false);
    }
    IEnumerator thanku()
    {

        yield return new WaitForSeconds(2f);
    }
    public void SwapSpots() {
        gamePlayScript.GamePlayControls.SetActive(false);
        StartCoroutine(SwapPoints(0f));
    }

    /// <summary>
    /// A non-final point turns the gameplay controls back on at once, and a final point yields once
    /// instead. Both then clear the timer flag, stop the repeating timer call and activate the next
    /// spot.
    /// </summary>
    IEnumerator SwapPoints(float delay)
    {
        if (!isFinalPoint) {
            gamePlayScript.GamePlayControls.SetActive(true);
        } else {
            yield return new WaitForSeconds(0f);
        }
        IXDEVEL_Gameplay.isTimeStarted = false;
        // The string must match the method name on IXDEVEL_Gameplay, or the repeating call keeps
        // running.
        gamePlayScript.CancelInvoke("timeChekker");
        parentObject.GetComponent<IXDEVEL_StopHandlerScript>().ActivateNewSpot();
    }
}
