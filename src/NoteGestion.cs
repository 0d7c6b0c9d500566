using TMPro;
using UnityEngine;

/// <summary>
/// Sticky note on the board.
/// </summary>
public class NoteGestion : MonoBehaviour
{
    public TMP_InputField note;
}
