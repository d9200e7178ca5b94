/*
 * On a left click, moves this object to where a ray from the main camera through the cursor first
 * hits hitLayers.
 */
using UnityEngine;

public class MoveTarget : MonoBehaviour
{

    public LayerMask hitLayers;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit outHit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out outHit, Mathf.Infinity, hitLayers))
            {
                this.transform.position = outHit.point;
            }
        }
    }
}
