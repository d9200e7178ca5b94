/*
 * Swaps a vehicle's material for a dirty one and shows a floating pop-up when the player enters
 * the trigger. Start reads the saved level number, which indexes the pop-up, renderer and material
 * arrays. Each array therefore needs more entries than the highest level number.
 */
using System.Collections;
using UnityEngine;

public class IXDEVEL_DsutyTextures : MonoBehaviour
{
    public IXDEVEL_SetPopDirtText[] dirtPopUpScript;

    public Texture[] dustyTextures;
    public Shader[] vehicleShaders;
    public MeshRenderer[] vehiclesRenderers;
    public Material[] dirtyMaterials;

    public GameObject RCCCamera;

    private int currentLevel;

    private int vehicleIndex;

    private void Awake()
    {
    }

    // Use this for initialization
    private void Start()
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
        // The vehicle index is simply the level number, so renderer and material entries must line
        // up by level.
        vehicleIndex = currentLevel;
        RCCCamera.SetActive(true);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            StartCoroutine(MakeDirtyTexture(0));
            dirtPopUpScript[currentLevel].ShowFloatingText();
        }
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

    IEnumerator MakeDirtyTexture(float waitTime)
    {
        yield return new WaitForSecondsRealtime(waitTime);
        // Assigning through .material gives this renderer its own material instance.
        vehiclesRenderers[vehicleIndex].material = dirtyMaterials[vehicleIndex];
        PlayerPrefs.SetInt("isDirtyTexture", 0);
    }
}
