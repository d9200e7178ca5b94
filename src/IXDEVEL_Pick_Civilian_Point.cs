/*
 * Handles the pick-up point of a pick-and-drop run. On Start it draws a random spot index, saves
 * it to PlayerPrefs for the drop point, and places the trigger, pick camera and one randomly
 * chosen civilian at that spot. When the player has stayed inside long enough, it switches to the
 * pick camera and starts that civilian walking toward its target. When the civilian reaches the
 * trigger, it stores the civilian's gender for the drop voice, hides the civilian, restores
 * controls and cameras, and asks the parent's stop handler to activate the next spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IXDEVEL_Pick_Civilian_Point : MonoBehaviour
{
	public GameObject PickCamera, moveCamera;
	public GameObject parentObject;
	public IXDEVEL_Gameplay gamePlayScript;
	public GameObject fadeinout_image;
	public GameObject[] mapmarker;
	public Transform[] pickUpLocations;
	public Transform[] civilianSpawnPoints;
	public Transform[] targetTransform;
	public Transform[] pickCameraPosition;
	public Transform[] arrowDirection;
	public GameObject currentVehicle;
	public GameObject CurrentVehicleSpawnPositionToPickPassenger;
	private int currentParking;
	public int randomInt;

	private int rand;
	private int currentLevel;

	public GameObject[] civillian;
	public IXDEVEL_AnimationController[] ac;
	public IXDEVEL_MoveTowardsTarget[] mt;
	public GameObject Controls;
	public UnityEngine.UI.Image parkingImage;
	private float  fillAmount;
	public bool isParkingFill;
	public bool isFinalPoint;
	// Use this for initialization
	void Start ()
	{
		resetParkingImage ();
		currentLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
		// The upper bound is exclusive, so rand is 0 to 9, and every array indexed by rand needs
		// at least ten entries.
		rand = Random.Range ( 0, 10 );
		// The drop point reads this value back, so pick-up and drop use the same index.
		PlayerPrefs.SetInt("RandomIntforPickandDrop",rand);
		mapmarker[rand].SetActive ( true );
		arrowDirection[currentLevel].GetComponent<IXDEVEL_ArrowDirection>().lookAtGameObject = pickUpLocations[rand];
		transform.position = pickUpLocations[rand].position;
		transform.eulerAngles = pickUpLocations[rand].eulerAngles;
		PickCamera.transform.position = pickCameraPosition[rand].position;
		PickCamera.transform.eulerAngles = pickCameraPosition[rand].eulerAngles;
		PickCamera.SetActive(false);
		moveCamera.SetActive(true);
		currentVehicle.SetActive(true);
		currentParking = transform.parent.GetComponent<IXDEVEL_StopHandlerScript>().currentIndex;
		PlayerPrefs.SetInt("CurrentParkingNumber", currentParking);
		currentVehicle.transform.localPosition = CurrentVehicleSpawnPositionToPickPassenger.transform.position;
		currentVehicle.transform.localEulerAngles= CurrentVehicleSpawnPositionToPickPassenger.transform.eulerAngles;
		currentVehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
		randomInt = Random.Range ( 0, civillian.Length );
		TurnOnCivilion ();

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void TurnOnCivilion ()
	{
		// Only the civilian at randomInt stays active, and the others are turned off. Its move
		// target is placed at targetTransform[rand] so that it walks toward that point.
		randomInt = Random.Range ( 0, civillian.Length );
		for (int i = 0; i < civillian.Length; i++) {
			if (i == randomInt) {
				civillian [i].SetActive ( true );
				civillian [i].transform.position = civilianSpawnPoints [rand].position;
				civillian [i].transform.eulerAngles = civilianSpawnPoints [rand].eulerAngles;
				civillian [i].GetComponent<IXDEVEL_MoveTowardsTarget>().target[0].transform.position = targetTransform[rand].position;
				civillian [i].GetComponent<IXDEVEL_MoveTowardsTarget>().target[0].transform.eulerAngles = targetTransform[rand].eulerAngles;
			} else {
				civillian [i].SetActive ( false );
			}
		}

	}
	/// <summary>
	/// The entering collider's tag picks the passenger gender. ThankUindex 0 means male and 1 means
	/// female, and the drop point uses it to choose the voice.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Civilian Male") {
			PlayerPrefs.SetInt("ThankUindex",0);
			fadeinout_image.SetActive(false);
			fadeinout_image.SetActive(true);
			// civillian, mt and ac are all indexed by randomInt, so the three arrays must list the
			// same civilians in the same order.
			civillian[randomInt].SetActive(false);
			PickCamera.SetActive(true);
			moveCamera.SetActive(false);
			parkingImage.fillAmount = 0f;
				Controls.GetComponent<Canvas> ().enabled = true;
			// The fade image was re-enabled just above, which restarts it, and is turned off again
			// in the same call.
			fadeinout_image.SetActive(false);
			SwapSpots();
			PickCamera.SetActive(false);
			moveCamera.SetActive(true);
		} else if(other.gameObject.tag == "Civilian Female") {
			PlayerPrefs.SetInt("ThankUindex",1);
			fadeinout_image.SetActive(false);
			fadeinout_image.SetActive(true);
			civillian[randomInt].SetActive(false);
			PickCamera.SetActive(true);
			moveCamera.SetActive(false);
			parkingImage.fillAmount = 0f;
			Controls.GetComponent<Canvas> ().enabled = true;
			fadeinout_image.SetActive(false);
			SwapSpots();
			PickCamera.SetActive(false);
			moveCamera.SetActive(true);
		}
	}

	void OnTriggerStay(Collider other){

		// The marker is hidden for any collider that stays inside, before the player tag is
		// checked.
		mapmarker[rand].GetComponent<MapMarker>().isActive = false;
		if (other.gameObject.tag == "Player") {
			parkingImage.gameObject.SetActive ( true );
			// Fills at 0.3 per second, about 3.3 seconds from empty to full, the same rate as the
			// drop point.
			if (parkingImage.fillAmount < 1f && !isParkingFill) {
				parkingImage.fillAmount += Time.deltaTime * 0.3f;

			} else {
				if (!isParkingFill)
				{
					// Latches completion so the camera switch and walk start run only once. The
					// control canvas is hidden while the civilian walks.
					isParkingFill = true;
					Controls.GetComponent<Canvas> ().enabled = false;
					PickCamera.SetActive(true);
					moveCamera.SetActive(false);
					// Isparked releases the civilian's movement toward target[0], and Walk
					// switches its animation to walking.
					mt[randomInt].Isparked = true;
					ac[randomInt].Walk();
					fadeinout_image.SetActive(true);
				}

			}

		}

	}
	void OnTriggerExit(Collider other)
	{
		// Runs for any collider that exits, while the image reset is limited to the player.
		mapmarker[rand].GetComponent<MapMarker>().isActive = true;
		if ( other.gameObject.tag.Equals ( "Player" ) )
		{
			resetParkingImage ();
		}
	}

	void resetParkingImage()
	{
		parkingImage.fillAmount = 0f;
		parkingImage.gameObject.SetActive ( false );
	}

	public void SwapSpots ( )
	{
		gamePlayScript.GamePlayControls.SetActive (false);
		StartCoroutine ( SwapPoints ( 0f ) );
	}
	
	/// <summary>
	/// A non-final point restores the gameplay controls at once, and a final point yields once
	/// first. Both then stop the timer and activate the next spot.
	/// </summary>
	IEnumerator SwapPoints ( float delay )
	{
		if (!isFinalPoint) {
			gamePlayScript.GamePlayControls.SetActive (true);
		} else {
			yield return new WaitForSeconds(0f);
		}
		IXDEVEL_Gameplay.isTimeStarted = false;
		gamePlayScript.CancelInvoke ( "timeChekker" );
		parentObject.GetComponent<IXDEVEL_StopHandlerScript> ().ActivateNewSpot ();
	}
}
