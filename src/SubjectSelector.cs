/*
 * Manages choosing notes as vote subjects. Turning selection on plays the border animation and
 * disables validation until a note is added. Turning it off resets every selected note's movement
 * state and border and empties the list. SetSubjectsFromSelection converts the current selection
 * into subjects on the shared vote data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using JetBrains.Annotations;

public class SubjectSelector : MonoBehaviour
{
    private GameManager gameManager;
    public VoteManager_Data voteManagerData;
    public GameObject selectSubjectBorder;
    public bool isSelectionSubject = false;

    private FlexibleAnimationController animationController;

    [Header("Buttons")]
    public Button validateBtn;
    
    List<NoteGestion> noteSelected = new List<NoteGestion>();


    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        animationController = selectSubjectBorder.GetComponent<FlexibleAnimationController>();
    }

    /// <summary>
    /// The animation controller is fetched in Start, so this must not run earlier.
    /// </summary>
    public void ToggleSelectSubject(bool state)
    {
        isSelectionSubject = state;

        animationController.SetAnimationState(state);

        if(state){
            validateBtn.interactable = false;
          
        }else{
            foreach(NoteGestion note in noteSelected){
            var noteMovement = note.gameObject.GetComponent<NoteMovement>();
            noteMovement.SetSelectSubject(false);
            noteMovement.SetAlphaBorder(0);
            }
            noteSelected.Clear();
        }   
    }
    
    /// <summary>
    /// Duplicates are not checked; a note added twice needs two removals before the count drops.
    /// </summary>
    public void AddNoteSelected(NoteGestion note){
        noteSelected.Add(note);
        validateBtn.interactable = true;
    }

    /// <summary>
    /// The validate button is disabled only once the last selected note is removed.
    /// </summary>
    public void RemoveNoteSelected(NoteGestion note)
    {
        noteSelected.Remove(note);
        if(noteSelected.Count == 0){
            validateBtn.interactable = false;
        }
    }

    /// <summary>
    /// Ids follow selection order from 0; three selected notes become subjects 0, 1 and 2, named
    /// after each note's text.
    /// </summary>
    public void SetSubjectsFromSelection()
    {
        List<Subject> subjects = new List<Subject>();
        int id =0;
        foreach(NoteGestion note in noteSelected){
            Subject subject = new Subject();
            subject.id = id;
            subject.name = note.note.text;
            subjects.Add(subject);
            id++;
        }

        //set subjects dans vote manager data
        voteManagerData.SetSubject(subjects);
    }

}
