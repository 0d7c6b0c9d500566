using UnityEngine;
using UnityEngine.UI;

public class NotificationVote : MonoBehaviour
{
    public VoteManager voteManager;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Closes the notification and resets animations before joining, so the vote screens start from
    /// their initial state.
    /// </summary>
    public void JoiningVote()
    {    
        gameObject.SetActive(false);
        voteManager.Reset();
        voteManager.votePhase.JoinVote();
    }
}
