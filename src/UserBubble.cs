/*
 * One participant bubble in the vote panel. Clicking an unhighlighted bubble highlights it, shows
 * that user's token and enables the ask comment button. The show comment button is enabled only
 * when this bubble's comment icon is active. Clicking the highlighted bubble clears the selection.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UserBubble : MonoBehaviour, IPointerClickHandler
{
    [Header("Manager")]
    VotePanel votePanel;
    UserBubbleManager userBubbleManager;
    public GameObject iconComment;

    public Image highlightImg;
    public Image imgUser;
    public int id;

    void Start()
    {
        // Both lookups rely on the hierarchy: VotePanel three parents up and the manager on the
        // direct parent. Reparenting the bubble breaks them.
        votePanel = transform.parent.parent.parent.GetComponent<VotePanel>();
        userBubbleManager = transform.parent.GetComponent<UserBubbleManager>();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // The highlight image doubles as the selected state; here FindLastHighlight returns this
        // bubble and switches it off.
        if(highlightImg.enabled){
            votePanel.ShowTokenUser(-1);
            userBubbleManager.FindLastHighlight()?.SetHighlight(false);
            votePanel.commentManager.ToggleUserComment(false);
            votePanel.buttonManager.SetInteractAskCommentBtn(false);
            votePanel.buttonManager.SetInteractShowCommentBtn(false);
        }else{
            ShowUserResponse();
        }
    }
    public void ShowUserResponse()
    {
        votePanel.buttonManager.SetInteractAskCommentBtn(true);
        votePanel.ShowTokenUser(id);
        // The previous highlight is cleared before this one is set, so this path leaves at most
        // one bubble highlighted.
        userBubbleManager.FindLastHighlight()?.SetHighlight(false);
        SetHighlight(true);
        votePanel.buttonManager.SetInteractShowCommentBtn(iconComment.activeSelf);
    }

    public void SetId(int id)
    {
        this.id = id;
    }

    public void SetHighlight(bool active)
    {
        highlightImg.enabled = active;
    }

    public void SetImage(Sprite sprite)
    {
        imgUser.sprite = sprite;
    }

    public void SetActiveIcon(bool active)
    {
        iconComment.SetActive(active);
    }
}
