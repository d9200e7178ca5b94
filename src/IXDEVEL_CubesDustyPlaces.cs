using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no logic; Start and Update are empty.
/// </summary>
public class IXDEVEL_CubesDustyPlaces:MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
