/*
 * Each frame turns this object toward the target at its own height, so it only yaws.
 */
using UnityEngine;

public class IXDEVEL_ArrowDirection : MonoBehaviour
{
    public Transform lookAtGameObject;

    void Update()
    {
        Vector3 targetVector = lookAtGameObject.transform.position;
        targetVector.y = this.transform.position.y;
        this.transform.LookAt(targetVector);
    }
}
