/*
 * Plays four groups of dust particle systems while the Player-tagged object stays in this trigger,
 * and stops them when it leaves. Only the systems at the current level index are used.
 */
using UnityEngine;

public class IXDEVEL_PlayDustParticles : MonoBehaviour
{
    public ParticleSystem[] dust1, dust2, dust3, dust4;

    private int currentLevel;

    // Start is called before the first frame update
    void Start()
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
        // Stops a fixed 10 entries, so each of the four arrays needs at least ten systems, and the
        // level index must be below ten.
        for (int i = 0; i < 10; i++)
        {
            dust1[i].Stop();
            dust2[i].Stop();
            dust3[i].Stop();
            dust4[i].Stop();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            dust1[currentLevel].Play();
            dust2[currentLevel].Play();
            dust3[currentLevel].Play();
            dust4[currentLevel].Play();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            StopAllParticles();
        }
    }

    public void StopAllParticles()
    {
        dust1[currentLevel].Stop();
        dust2[currentLevel].Stop();
        dust3[currentLevel].Stop();
        dust4[currentLevel].Stop();
    }
}
