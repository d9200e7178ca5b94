/*
 * Walks this object toward target[0] at speed units per second once Isparked is true and isMoving
 * is false, facing target[rand], with rand read from PlayerPrefs at Start.
 */
using UnityEngine;

public class IXDEVEL_MoveTowardsTarget : MonoBehaviour {
	public float speed = 3.0f;
	public Transform [] target ;
	public bool Isparked ;
	public bool isMoving;
	private int currentLevel;
	private int rand;


	// Use this for initialization
	void Start () {
		Isparked = false ;
		isMoving = false ; 
		currentLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
		rand = PlayerPrefs.GetInt("RandomIntforPickandDrop");

	}
	
	// Update is called once per frame
	void Update () {
		if (Isparked == true &&  isMoving == false) {
				transform.position = Vector3.MoveTowards(this.gameObject.transform.position, target[0].position, speed * Time.deltaTime);
			transform.LookAt (target[rand]);
		}

	}
}
