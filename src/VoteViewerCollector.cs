/*
 * Has no members; VoteScene creates one and hands it to VoteManager.
 */
using UnityEngine;

public class VoteViewerCollector : MonoBehaviour
{
}
