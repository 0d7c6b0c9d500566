using System.Collections.Generic;

[System.Serializable]
public class Vote
{
    public int idUser;
    public string comment;
}

[System.Serializable]
public class PositionVote : Vote { }

[System.Serializable]
public class MultipleVote : Vote { }

[System.Serializable]
public class SingleVote : Vote { }

[System.Serializable]
public class BoolVote : Vote { }

/// <summary>
/// Server shape of a vote list: {"votes":[...]}.
/// </summary>
[System.Serializable]
public class VoteWrapper<T>
{
    public List<T> votes;
}

/// <summary>
/// Server shape of the results, one inner list a group: {"results":[[...],[...]]}.
/// </summary>
[System.Serializable]
public class ResultVote<T>
{
    public List<List<T>> results;
}
