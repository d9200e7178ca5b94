/*
 * Acts as a parking spot that fills a radial image while the player stays in its trigger, then
 * hands control to the parent stop handler. Start saves the parent's current index and places the
 * vehicle at the spawn point. OnTriggerStay fills the image, and once it is full it latches
 * isParkingFill and calls SwapSpots. SwapSpots hides the controls and starts SwapPoints, which
 * stops the gameplay timer and asks the parent to activate the next spot.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class IXDEVEL_DestinationScript : MonoBehaviour
{
    public delegate void resetimage();

    public Image parking;
    public GameObject cameraObject;
    public static resetimage ResetParkingImage;

    public GameObject mapmarker;

    public GameObject ParentObject;

    public GameObject currentVehicle;

    public GameObject CurrentVehicleSpawnPosition;

    public IXDEVEL_Gameplay gamePlayScript;

    public bool isParkingFill;

    public bool isServiceStationParking;

    public bool isFinalPoint;

    private int currentParking;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }


    private void Awake()
    {
        parking.fillAmount = 0;
        parking.gameObject.SetActive(false);
        isParkingFill = false;
    }

    private void Start()
    {
        currentVehicle.SetActive(true);

        // Requires this spot to be a direct child of an object with IXDEVEL_StopHandlerScript; its
        // current index is stored as the saved parking number.
        currentParking = gameObject.transform.parent.GetComponent<IXDEVEL_StopHandlerScript>().currentIndex;
        PlayerPrefs.SetInt("CurrentParkingNumber", currentParking); 
       
        currentVehicle.transform.localPosition = CurrentVehicleSpawnPosition.transform.position;

        currentVehicle.transform.localEulerAngles = CurrentVehicleSpawnPosition.transform.eulerAngles;

        currentVehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
    }
    private void resetParkingImage()
    {
        parking.fillAmount = 0;
        parking.gameObject.SetActive(false);
    }

    private void OnTriggerStay(Collider other)
    {
        parking.gameObject.SetActive(true);
        if (other.gameObject.tag.Equals("Player"))
        {
            mapmarker.GetComponent<MapMarker>().isActive = false;
            // Fill grows by 0.25 per second, so a full fill takes about four seconds. At 60 fps
            // each frame adds about 0.0042. The return defers completion to a later frame, after
            // the fill reaches 1.
            if (parking.fillAmount < 1 && isParkingFill == false)
            {
                parking.fillAmount += Time.deltaTime * 0.25f;
                return;
            }
            // isParkingFill is only cleared in Awake, so SwapSpots runs at most once per spot.
            if (isParkingFill == false)
            {
                isParkingFill = true;
                resetParkingImage();
                gameObject.GetComponent<MapMarker>().isActive = false;
                
                SwapSpots();
            }
        }
    }


    private void OnTriggerExit(Collider other)
    {
        mapmarker.GetComponent<MapMarker>().isActive = true;
        if (other.gameObject.tag.Equals("Player"))
        {
            resetParkingImage();
        }
    }

    public void SwapSpots()
    {
        parking.gameObject.SetActive(false);
        gamePlayScript.GamePlayControls.SetActive(false);
           StartCoroutine(SwapPoints(0f));
    }

    private IEnumerator SwapPoints(float delay)
    {
        // On a final point, the controls hidden by SwapSpots stay hidden. Other points show them
        // again at once.
        if (!isFinalPoint)
        {
            gamePlayScript.GamePlayControls.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }
        // Stops the level timer by clearing the static flag and cancelling the repeating
        // timeChekker invoke on the gameplay script.
        IXDEVEL_Gameplay.isTimeStarted = false;
        gamePlayScript.CancelInvoke("timeChekker");
        ParentObject.GetComponent<IXDEVEL_StopHandlerScript>().ActivateNewSpot();
    }
}
