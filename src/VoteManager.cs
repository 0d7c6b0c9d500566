/*
 * Central holder of the vote components, which other vote scripts reach through it. Reset rewinds
 * the panel and button animation controllers before a vote is joined again. SetStatePlayerMovement
 * is passed as a callback to the background animation and toggles camera interaction.
 */
using Michsky.MUIP;
using UnityEngine;
using UnityEngine.UI;

public class VoteManager : MonoBehaviour
{
    public VotePhase votePhase;
    public VoteManager_Data voteManagerData;
    public VoteTool voteTool;
    public SubjectSelector subjectSelector;
    public ModelPicker modelPicker;
    public WaitingRoom waitingRoom;
    public VotePanel votePanel;
    public VoteViewerCollector voteViewerCollector;
    public WS_Client wsClient;
    public GameManager gameManager;
    public FlexibleAnimationController animationControllerBackground;
    public CameraController cameraController;

    /// <summary>
    /// Ten controllers are reset, across the picker, waiting room, vote panel and vote phase
    /// buttons.
    /// </summary>
    public void Reset()
    {
        modelPicker.animationController.Reset();
        waitingRoom.animationControllerHide.Reset();
        waitingRoom.animationControllerShow.Reset();
        votePanel.animationController.Reset();
        votePhase.buttonManager.animationControllerVoting.Reset();
        votePhase.buttonManager.animationControllerSendComment.Reset();
        votePhase.buttonManager.animationControllerAskComment.Reset();
        votePhase.buttonManager.animationControllerShowComment.Reset();
        votePhase.buttonManager.animationControllerResult.Reset();
        votePhase.buttonManager.animationControllerEnd.Reset();
    }

    public void SetStatePlayerMovement(string value)
    {
        Debug.Log("SetStatePlayerMovement: " + value);

        // The comparison is exact: "True" disables camera interaction, and any other string,
        // including "true", enables it.
        cameraController.SetAllInteraction(value != "True");
    }
}
