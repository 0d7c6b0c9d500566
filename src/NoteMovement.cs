/*
 * Toggles a note in or out of the subject selection on click. It only acts while the
 * SubjectSelector, looked up once in Start, is in selection mode. The first click adds the note
 * and shows its border; the next removes it and hides the border. isSelectSubject keeps the note's
 * state in step with the selector's list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Note interaction; while subject selection is on, a click adds the note to the subjects or
/// removes it.
/// </summary>
public class NoteMovement : MonoBehaviour, IPointerClickHandler
{
    public Image border;
    private bool isSelectSubject = false;
    SubjectSelector subjectSelector;

    void Start()
    {
        subjectSelector = FindObjectOfType<SubjectSelector>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!subjectSelector.isSelectionSubject)
            return;

        NoteGestion note = GetComponent<NoteGestion>();
        if (isSelectSubject)
        {
            subjectSelector.RemoveNoteSelected(note);
            SetSelectSubject(false);
            SetAlphaBorder(0);
        }
        else
        {
            subjectSelector.AddNoteSelected(note);
            SetSelectSubject(true);
            SetAlphaBorder(1);
        }
    }

    public void SetSelectSubject(bool state)
    {
        isSelectSubject = state;
    }

    public void SetAlphaBorder(float alpha)
    {
        // Only alpha changes, so the border keeps its colour: 0 hides it, 1 shows it fully.
        Color color = border.color;
        color.a = alpha;
        border.color = color;
    }
}
