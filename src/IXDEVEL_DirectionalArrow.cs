using UnityEngine;

public class IXDEVEL_DirectionalArrow : MonoBehaviour
{
    [SerializeField] private Transform target;

    void Update()
    {
        // Flattens the target to the arrow's own height so it turns only around the vertical axis.
        Vector3 targetVector = target.transform.position;
        targetVector.y = this.transform.position.y;
        this.transform.LookAt(targetVector);
    }
}
