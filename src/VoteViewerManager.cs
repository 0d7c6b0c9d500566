using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows or hides a vote viewer; a viewer's id is its position in voteViewers.
/// </summary>
public class VoteViewerManager : MonoBehaviour
{
    public List<GameObject> voteViewers = new List<GameObject>();

    public void ShowVoteViewer(int id)
    {
        voteViewers[id].SetActive(true);
    }

    public void UnshowVoteViewer(int id)
    {
        voteViewers[id].SetActive(false);
    }
}
