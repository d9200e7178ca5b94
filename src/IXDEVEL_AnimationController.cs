/*
 * Drives an Animator between the two bool parameters Idle and Walk, keeping exactly one true, and
 * starts in Idle.
 */
using UnityEngine;

public class IXDEVEL_AnimationController : MonoBehaviour
{
    public Animator Anni;

    void Start()
    {
        Anni.SetBool("Idle", false);
        Anni.SetBool("Walk", false);
        Idle();
    }

    void Update()
    {
    }

    public void Idle() {
        Anni.SetBool("Idle", true);
        Anni.SetBool("Walk", false);
    }

    public void Walk() {
        Anni.SetBool("Idle", false);
        Anni.SetBool("Walk", true);
    }
}
