/*
 * Plain data classes for the server's JSON: subjects, participants, phase numbers and the
 * openRoomVote payload, whose public field names are the JSON keys.
 */
using System.Collections.Generic;

[System.Serializable]
public class Subject
{
    public int id;
    public string name;
}

[System.Serializable]
public class VoteParticipant
{
    public int id;
}

[System.Serializable]
public class Phase
{
    public int votePhase;
    public int remakeVotePhase;
}

/// <summary>
/// Payload of the openRoomVote request.
/// </summary>
[System.Serializable]
public class OpenRoomProperties
{
    public string voteType;
    public VoteModelType modelType;
    public List<Subject> subjects;
    public int timerMax;
    public int idVoteViewer;
    public string title;
}
