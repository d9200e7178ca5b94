using UnityEngine;

/// <summary>
/// Moves and turns its transform by per-second amounts; the wash brushes run it while a wash plays.
/// </summary>
public class IXDEVEL_AutoMoveAndRotate : MonoBehaviour
{
    public Vector3 moveUnitsPerSecond;
    public Vector3 rotateDegreesPerSecond;

    void Update()
    {
        transform.position += moveUnitsPerSecond * Time.deltaTime;
        transform.eulerAngles += rotateDegreesPerSecond * Time.deltaTime;
    }
}
