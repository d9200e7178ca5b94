/*
 * Reacts to trigger contact, but the shown handlers change no state. The coroutine only waits, and
 * the reset method is empty.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class IXDEVEL_FinalPosition : MonoBehaviour
{
    private void Awake()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerStay(Collider other)
    {
        // This runs for any collider, not only the player, and starts a new coroutine on every
        // physics step of contact.
        StartCoroutine(Wait(0));
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            resetParkingImage();
        }
    }

    private void resetParkingImage()
    {
    }
    private IEnumerator Wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }
}
