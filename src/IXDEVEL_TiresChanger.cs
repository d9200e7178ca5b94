/*
 * Fills a parking progress image while the Player-tagged object stays in the trigger, and resets
 * it if the player leaves early. When the fill completes, a one-shot coroutine shows the objective
 * text and then swaps currentObject for nextObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IXDEVEL_TiresChanger : MonoBehaviour
{
    public GameObject objectivePanel;
    public Text objectiveText;
    public GameObject currentObject, nextObject;
    public Image parking;
    public bool isParkingFill;

    void Awake()
    {
        parking.fillAmount = 0;
        parking.gameObject.SetActive(false);
        isParkingFill = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        objectivePanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerStay(Collider other)
    {
        // The image is shown for any collider in the trigger, but only the Player advances the
        // fill.
        parking.gameObject.SetActive(true);
        if (other.gameObject.tag.Equals("Player"))
        {
            if (parking.fillAmount < 1.0f && !isParkingFill)
            {
                // Fills at 0.25 per second, so the player must stay about 4 seconds. Leaving
                // resets the fill to 0.
                parking.fillAmount += Time.deltaTime * 0.25f;
            }
            else
            {
                // isParkingFill is never cleared here, so the swap coroutine starts at most once
                // per Awake.
                if (!isParkingFill)
                {
                    isParkingFill = true;
                    resetParkingImage();

                    StartCoroutine(ShowObjectiveAndSwapObjects(0f));
                }
            }
        }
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
        parking.fillAmount = 0.0f;
        parking.gameObject.SetActive(false);
    }

    IEnumerator ShowObjectiveAndSwapObjects(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        objectivePanel.SetActive(true);
        objectiveText.text = "Go to Parking Lot";
        // After 3 seconds the next object is enabled before this one is disabled. Disabling this
        // object also stops the coroutine, so the swap must come last.
        yield return new WaitForSeconds(3.0f);
        nextObject.SetActive(true);
        currentObject.SetActive(false);
    }
}
