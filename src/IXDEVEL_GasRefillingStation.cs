/*
 * Stops the linked service shop's animation when the scene starts, and watches its trigger for the
 * Player-tagged object leaving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IXDEVEL_GasRefillingStation : MonoBehaviour


{
    public GameObject serviceShopScript;

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        // serviceShopScript must carry IXDEVEL_CleanTextures; this calls StopServiceAnimation on
        // it.
        serviceShopScript.GetComponent<IXDEVEL_CleanTextures>().StopServiceAnimation();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerStay(Collider other)
    {
        StartCoroutine(Wait(0f));
    }


    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            resetParkingImage();
        }
    }

    void resetParkingImage()
    {
    }

    IEnumerator Wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }
}
