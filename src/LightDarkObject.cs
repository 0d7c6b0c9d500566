using UnityEngine;

/// <summary>
/// Theme colours of one UI element.
/// </summary>
public class LightDarkObject : MonoBehaviour
{
    public Color lightColor;
    public Color darkColor;

    public Color GetLightColor()
    {
        return lightColor;
    }

    public Color GetDarkColor()
    {
        return darkColor;
    }
}
