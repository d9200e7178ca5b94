using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the floating text for five seconds, then hides it.
/// </summary>
public class IXDEVEL_SetPopDirtText : MonoBehaviour
{
    public GameObject floatingTextPrefabe;
    public Animator floatingTextanimator;


    // Start is called before the first frame update
    void Start()
    {
        floatingTextPrefabe.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void ShowFloatingText()
    {
        // Calling this again while it is shown starts a second timer; the first one to finish
        // hides the text.
        StartCoroutine(ShowFloatingTextFor(5.0f));
    }

    IEnumerator ShowFloatingTextFor(float wait)
    {
        floatingTextPrefabe.SetActive(true);
        yield return new WaitForSeconds(wait);
        floatingTextPrefabe.SetActive(false);
    }
}
