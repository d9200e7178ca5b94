using UnityEngine;

public class MoveTarget : MonoBehaviour
{

    public LayerMask hitLayers;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 v3MousePos = Input.mousePosition;
            RaycastHit outHit;
            // Only colliders on hitLayers are hit; a click moves this object to the hit point.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(v3MousePos), out outHit, Mathf.Infinity, (int)hitLayers))
            {
                this.transform.position = outHit.point;
            }
        }
    }
}
