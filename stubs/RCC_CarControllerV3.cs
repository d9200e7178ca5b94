// Stand-in for the car controller, an outside part: only whether the player may drive the car.
// The example host moves the car only while canControl is on.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
}
