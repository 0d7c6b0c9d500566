/*
 * Gathers the six vote-phase panels and the two comment buttons behind one reference. The two
 * setters only switch a button's interactable flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{
    public FlexibleAnimationController animationControllerVoting;
    public FlexibleAnimationController animationControllerSendComment;
    public FlexibleAnimationController animationControllerAskComment;
    public FlexibleAnimationController animationControllerShowComment;
    public FlexibleAnimationController animationControllerResult;
    public FlexibleAnimationController animationControllerEnd;

    public Button askCommentBtn;
    public Button showCommentBtn;

    public void SetInteractAskCommentBtn(bool state)
    {
        askCommentBtn.interactable = state;
    }

    public void SetInteractShowCommentBtn(bool state)
    {
        showCommentBtn.interactable = state;
    }
}
