/*
 * Shows or hides the user comment panel by setting its active state.
 */
using UnityEngine;

public class CommentManager : MonoBehaviour
{
    public GameObject userCommentPanel;

    public void ToggleUserComment(bool state)
    {
        userCommentPanel.SetActive(state);
    }
}
