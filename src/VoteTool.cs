using TMPro;
using UnityEngine;

/// <summary>
/// Vote tool button; in Cancel mode it shows the open vote's title.
/// </summary>
public class VoteTool : MonoBehaviour
{
    public enum Mode
    {
        Default,
        Cancel
    }

    public Mode mode;
    public TextMeshProUGUI titleText;

    public void ChangeMode(Mode mode, string title)
    {
        this.mode = mode;
        titleText.text = title;
    }
}
