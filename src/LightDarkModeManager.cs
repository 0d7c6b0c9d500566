using UnityEngine;

public class LightDarkModeManager : MonoBehaviour
{
    // 0 is light, 1 is dark.
    public int currentMode = 0;

    public int GetCurrentMode()
    {
        return currentMode;
    }
}
