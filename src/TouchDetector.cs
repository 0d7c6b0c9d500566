/*
 * A click catcher that clears the current participant selection. It shows no user token (-1),
 * drops any highlight, disables both comment buttons, hides the user comment and then deactivates
 * itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchDetector : MonoBehaviour, IPointerClickHandler
{
    public VotePanel votePanel;
    public UserBubbleManager userBubbleManager;

    public void OnPointerClick(PointerEventData eventData)
    {
        votePanel.ShowTokenUser(-1);
        userBubbleManager.FindLastHighlight()?.SetHighlight(false);
        votePanel.buttonManager.SetInteractShowCommentBtn(false);
        votePanel.commentManager.ToggleUserComment(false);
        votePanel.buttonManager.SetInteractAskCommentBtn(false);
        gameObject.SetActive(false);
    }
}
