/*
 * Stores one interaction flag, true until SetAllInteraction overwrites it.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public bool allInteraction = true;

    public void SetAllInteraction(bool state)
    {
        allInteraction = state;
    }
}
