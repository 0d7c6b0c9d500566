using UnityEngine;

/// <summary>
/// Vote screen: timer, participants and the tokens of the shown user.
/// </summary>
public class VotePanel : MonoBehaviour
{
    public FlexibleAnimationController animationController;
    public int timerDuration;
    public ButtonManager buttonManager;
    public CommentManager commentManager;
    public VoteManager_Data voteManagerData;
    public GameObject prefabToken;
    public Transform tokenContainer;

    /// <summary>
    /// One token for each vote of that user; -1 shows none.
    /// </summary>
    public void ShowTokenUser(int idUser)
    {
        foreach (Transform child in tokenContainer)
        {
            Destroy(child.gameObject);
        }
        foreach (Vote vote in voteManagerData.votes)
        {
            if (vote.idUser == idUser)
                Instantiate(prefabToken, tokenContainer);
        }
    }
}
