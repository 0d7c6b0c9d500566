/*
 * Owns the participant bubbles under this transform. Spawning destroys the old children and clears
 * the list, then creates one bubble per participant, keyed by participant id. Lookups by that id
 * drive the highlight search and the comment icons. The username bubble is tracked separately and
 * destroyed on respawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserBubbleManager : MonoBehaviour
{
    public List<UserBubble> userBubbles = new List<UserBubble>();
    GameObject usernameBubble;
    public GameObject prefabUserBubble;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void SetUserBubbles(List<UserBubble> userBubbles)
    {
        // The list reference itself is stored, so the caller and this manager share one list.
        this.userBubbles = userBubbles;
    }

    public void SetUsernameBubble(GameObject instance)
    {
        usernameBubble = instance;
    }

    /// <summary>
    /// Returns the first highlighted bubble in list order, or null when none is highlighted;
    /// callers use ?. for that case.
    /// </summary>
    public UserBubble FindLastHighlight()
    {
        foreach(UserBubble userBubble in userBubbles)
        {
            if(userBubble.highlightImg.enabled){
                return userBubble;
            }
        }
        return null;
    }

    public void RemoveUsernameBubble()
    {
        if(usernameBubble)
            Destroy(usernameBubble);
    }

    public void SpawnUserBubbles(List<VoteParticipant> participants)
    {
        // Destroy is deferred to the end of the frame, but the list is cleared at once, so new
        // bubbles never mix with old ones in userBubbles.
        DestroyAllChildren();
        RemoveUsernameBubble();

        foreach (VoteParticipant participant in participants)
        {
            GameObject instance = Instantiate(prefabUserBubble, transform);

            UserBubble userBubble = instance.GetComponent<UserBubble>();
            userBubble.SetId(participant.id);
            userBubbles.Add(userBubble);

        }
    }
        
    public void DestroyAllChildren()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        userBubbles.Clear();
    }

    public void ManageCommentIcon(List<Vote> votes)
    {
        foreach (Vote vote in votes)
        {
            // Votes whose idUser has no bubble are skipped.
            UserBubble userBubble = userBubbles.Find(x => x.id == vote.idUser);

            if(userBubble)
            {
                // Only the empty string hides the icon; a null comment differs from "" and shows
                // it.
                if(vote.comment != "")
                {
                    userBubble.iconComment.SetActive(true);
                }else
                {
                    userBubble.iconComment.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// This overload only turns the icon on and never hides it.
    /// </summary>
    public void ManageCommentIcon(int id)
    {
        UserBubble userBubble = userBubbles.Find(x => x.id == id);

        if(userBubble)
            userBubble.iconComment.SetActive(true);
    }
}
