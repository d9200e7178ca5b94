// Stand-in for the minimap's marker, an outside part: whether the map shows this object.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
}
