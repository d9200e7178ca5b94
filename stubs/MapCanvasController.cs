// Stand-in for the minimap's controller, an outside part: the transform the map follows.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}
