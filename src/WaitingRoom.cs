/*
 * Holds the waiting room's show and hide panels for other scripts to switch.
 */
using UnityEngine;

public class WaitingRoom : MonoBehaviour
{
    public FlexibleAnimationController animationControllerHide;
    public FlexibleAnimationController animationControllerShow;
}
