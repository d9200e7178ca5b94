/*
 * Runs a car-wash service stop. A Player trigger pauses the game and shows a bill panel. Paying
 * 500 from the "Cash" PlayerPrefs value swaps the drivable vehicle for a display copy, starts the
 * brushes, showers and animators, and switches to the service camera. After 25 seconds a coroutine
 * stops the equipment and puts the drivable vehicle at the spawn point chosen by
 * "ServiceStationIndex". It then shows a pop-up whose yes/no handlers either activate the next
 * stop or show game over. currentLevel is read once in Start and indexes every per-level array, so
 * each of those arrays needs an entry for every level number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IXDEVEL_CleanTextures : MonoBehaviour {

	public GameObject parkingPrefab;
	public IXDEVEL_StopHandlerScript[] stopHandlerScripts;
	public GameObject specialPopUpBox;

	public GameObject mapmarker;

	public IXDEVEL_Gameplay gamePlayScript;
	public bool isFinalPoint;

	[Header("Prefabs")]
	public GameObject[] dummyVehicles;
	public GameObject[] rccVehicles;

	[Header("Prefabs spawn positions")]
	public Transform[] rCCVehicleSpawnPositions;
	public Transform[] dummyVehicleSpawnPositions;

	//associating gameobject with rotate script
	[Header("For Rotations Check")]
	public GameObject[] brushesRotation;
	public GameObject[] brusherAnimation;
	public GameObject[] showers;
	public GameObject moveablePart;

	[HideInInspector]
	public GameObject RCCCamera;
	[HideInInspector]
	public GameObject serviceShopCam;
	public Transform serviceShopCamPosition;

	[Header(("Billing"))]
	public GameObject billPaymetCam;
	public GameObject billConfirmationPanel;
	public Text billConfiramtionText;

	[Header("Textures settings")]
	public Texture[] cleanTextures;
	public Material[] cleanMaterials;
	public Texture[] dustyTextures;

	public Shader[] vehicleShaders;

	public MeshRenderer[] vehiclesRenderers;
	public MeshRenderer[] dummyVehiclesRenderers;

	/// <summary>
	/// Read in Start only so the stored counter can be written back incremented.
	/// </summary>
	private int currentParking;
	public Text currentCash;
	private int vehicleIndex;

	int currentLevel;

	void Start ()
	{
		// With no key stored this is 0, so entry 0 of each per-level array is used.
		currentLevel = PlayerPrefs.GetInt ("CurrentLevelNumber");

		// vehicleIndex equals currentLevel, so the texture, material and renderer arrays share
		// indexing with the vehicle arrays.
		vehicleIndex = currentLevel;

		for (int i = 0; i < dummyVehicles.Length; i++) {
			dummyVehicles [i].SetActive (false);
		}

		specialPopUpBox.SetActive (false);

		currentParking = PlayerPrefs.GetInt ("CurrentParkingNumber");
		// Each scene start advances the stored parking number by one, e.g. 2 becomes 3.
		PlayerPrefs.SetInt ("CurrentParkingNumber", currentParking + 1);

		parkingPrefab.SetActive (true);

		// Puts the cameras and all wash equipment into the idle driving state at scene start.
		StopServiceAnimation ();

	}

	void Update ()
	{

	}

	/// <summary>
	/// Reverses what PlayServiceShopAnimation switches on: the drivable vehicle and its camera come
	/// back, and the display copy, brushes, showers and animators are turned off.
	/// </summary>
	public void StopServiceAnimation ()
	{
		IXDEVEL_SoundManager.PlaySound (IXDEVEL_SoundManager.NameOfSounds.GamePlay2);

		RCCCamera.SetActive (true);

		billPaymetCam.SetActive (false);
		serviceShopCam.SetActive (false);

		dummyVehicles [currentLevel].SetActive (false);
		rccVehicles [currentLevel].SetActive (true);

		for (int i = 0; i < brushesRotation.Length; i++) {
			brushesRotation [i].GetComponent<IXDEVEL_AutoMoveAndRotate> ().enabled = false;
		}

		for (int i = 0; i < brusherAnimation.Length; i++) {
			brusherAnimation [i].GetComponent<Animator> ().enabled = false;
		}

		for (int i = 0; i < showers.Length; i++) {
			showers [i].SetActive (false);
		}

		moveablePart.GetComponent<Animator> ().enabled = false;

		serviceShopCam.SetActive (false);

	}



	/// <summary>
	/// While a Player-tagged collider stays inside, the map marker is hidden and the bill panel is
	/// opened, which also sets timeScale to 0.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.tag.Equals ("Player")) {
			mapmarker.GetComponent<MapMarker> ().isActive = false;
			ShowBillConfirmationPanel ();
		}

	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag.Equals ("Player")) {
			mapmarker.GetComponent<MapMarker> ().isActive = true;
		}
	}

	/// <summary>
	/// Gives the drivable vehicle the clean material for its level and records isDirtyTexture as 1.
	/// </summary>
	IEnumerator MakeCleanTexture (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		vehiclesRenderers [vehicleIndex].material = cleanMaterials [vehicleIndex];
		PlayerPrefs.SetInt ("isDirtyTexture", 1);
	}

	void PlayServiceShopAnimation ()
	{

		// Undoes the pause from ShowBillConfirmationPanel; the WaitForSeconds calls use scaled
		// time and would not advance at timeScale 0.
		Time.timeScale = 1;

		IXDEVEL_SoundManager.PlaySound (IXDEVEL_SoundManager.NameOfSounds.ServiceStation);

		RCCCamera.SetActive (false);

		billPaymetCam.SetActive (false);
		serviceShopCam.SetActive (true);

		serviceShopCam.transform.position = serviceShopCamPosition.position;
		serviceShopCam.transform.eulerAngles = serviceShopCamPosition.eulerAngles;


		billConfirmationPanel.SetActive (false);

		dummyVehicles [currentLevel].SetActive (true);
		rccVehicles [currentLevel].SetActive (false);

		int serviceStationIndex = PlayerPrefs.GetInt ("ServiceStationIndex");

		print ("service station index" + serviceStationIndex);

		// ServiceStationIndex selects which spawn point places the display vehicle.
		dummyVehicles [currentLevel].transform.position = dummyVehicleSpawnPositions [serviceStationIndex].position;
		dummyVehicles [currentLevel].transform.eulerAngles = dummyVehicleSpawnPositions [serviceStationIndex].eulerAngles;

		MeshRenderer vehicleRenderer = dummyVehiclesRenderers [vehicleIndex];
		// A new material built from the level's shader gets the dusty texture, so the display copy
		// looks dirty while the wash runs.
		vehicleRenderer.material = new Material (vehicleShaders [vehicleIndex]);
		vehicleRenderer.material.mainTexture = dustyTextures [vehicleIndex];

		for (int i = 0; i < brushesRotation.Length; i++) {
			brushesRotation [i].GetComponent<IXDEVEL_AutoMoveAndRotate> ().enabled = true;
		}

		for (int i = 0; i < brusherAnimation.Length; i++) {
			brusherAnimation [i].GetComponent<Animator> ().enabled = true;
		}

		for (int i = 0; i < showers.Length; i++) {
			showers [i].SetActive (true);
		}

		moveablePart.GetComponent<Animator> ().enabled = true;

		StartCoroutine (MakeCleanTexture (0));

		// delayInTime ends the wash and returns control to the player after 25 seconds.
		StartCoroutine (delayInTime ()); 

	}

	public void ShowBillConfirmationPanel ()
	{
	
		billPaymetCam.SetActive (true);
		billConfirmationPanel.SetActive (true);

		RCCCamera.SetActive (false);
		serviceShopCam.SetActive (false);

		parkingPrefab.SetActive (false);

		// The game stays paused until CarServiceAnimation sets timeScale back to 1.
		Time.timeScale = 0;

	}


	public void CarServiceAnimation ()
	{
	
		Time.timeScale = 1;

		int cash = PlayerPrefs.GetInt ("Cash");

		print ("Cash at service station" + cash);

		// The service costs 500. With cash 800, the wash runs and 300 is stored. With cash 400,
		// the panel stays open with a message and the vehicle is moved to the spawn point.
		if (cash >= 500) {
			PlayServiceShopAnimation ();
			cash -= 500;
			PlayerPrefs.SetInt ("Cash", cash);
			currentCash.text = cash.ToString () + " $";
		} else {

			ShowBillConfirmationPanel ();
	
			billConfiramtionText.text = "你没有足够的现金支付服务! 先赚一些现金.";

			int serviceStationIndex = PlayerPrefs.GetInt ("ServiceStationIndex");
			rccVehicles [currentLevel].transform.position = rCCVehicleSpawnPositions [serviceStationIndex].position;
			rccVehicles [currentLevel].transform.eulerAngles = rCCVehicleSpawnPositions [serviceStationIndex].eulerAngles;

			gamePlayScript.OutOfTheWashStation ();


		}

	}

	/// <summary>
	/// Restores only the driving camera and leaves the equipment and vehicles as they are.
	/// </summary>
	void EndServiceAnimation ()
	{

		RCCCamera.SetActive (true);

		billPaymetCam.SetActive (false);
		serviceShopCam.SetActive (false);

	}

	/// <summary>
	/// After the wait, the drivable vehicle is placed at the spawn point for the current
	/// ServiceStationIndex and the yes/no pop-up is shown.
	/// </summary>
	IEnumerator delayInTime ()
	{
		yield return new WaitForSeconds (25);         //Time Delay for Checkpoint
		StopServiceAnimation ();

		int serviceStationIndex = PlayerPrefs.GetInt ("ServiceStationIndex");
		rccVehicles [currentLevel].transform.position = rCCVehicleSpawnPositions [serviceStationIndex].position;
		rccVehicles [currentLevel].transform.eulerAngles = rCCVehicleSpawnPositions [serviceStationIndex].eulerAngles;

		specialPopUpBox.SetActive (true);

	}

	public void YesReactionMethod()
	{
		specialPopUpBox.SetActive (false);
		// Activates the stop at the handler's own current index for this level.
		stopHandlerScripts [currentLevel].ActivateCurrentStop (stopHandlerScripts [currentLevel].currentIndex);  //Next Stop
	}

	public void NoReactionMethod()
	{
		specialPopUpBox.SetActive (false);
		stopHandlerScripts [currentLevel].showGameOver ();
	}

}
