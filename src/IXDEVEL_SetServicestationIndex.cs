using UnityEngine;

/// <summary>
/// Records which service station the player entered, so OutOfTheWashStation spawns the vehicle
/// outside it.
/// </summary>
public class IXDEVEL_SetServicestationIndex : MonoBehaviour
{
    public int serviceStationIndex;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerPrefs.SetInt("ServiceStationIndex", serviceStationIndex);
        }
    }
}
