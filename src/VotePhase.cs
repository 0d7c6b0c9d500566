/*
 * JoinVote shows the waiting room at once, then queues a joinRoomVote request with empty data on
 * the shared socket.
 */
using UnityEngine;

public class VotePhase : MonoBehaviour
{
    public ButtonManager buttonManager;
    public WaitingRoom waitingRoom;
    public WS_Client wsClient;

    public void JoinVote()
    {
        waitingRoom.animationControllerShow.SetAnimationState(true);
        wsClient.CreateRequest("joinRoomVote", string.Empty);
    }
}
