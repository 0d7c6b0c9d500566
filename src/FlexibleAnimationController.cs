using System;
using UnityEngine;

/// <summary>
/// Shows or hides its panel, then reports the new state as text.
/// </summary>
public class FlexibleAnimationController : MonoBehaviour
{
    public void SetAnimationState(bool state, Action<string> onEnd = null)
    {
        gameObject.SetActive(state);
        onEnd?.Invoke(state.ToString());
    }

    public void Reset()
    {
        gameObject.SetActive(false);
    }
}
