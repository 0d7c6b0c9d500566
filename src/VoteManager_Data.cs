/*
 * Holds the state of the current vote: subjects, selected model and type, phase, collected votes
 * and per-round results. Votes and results arrive as JSON. The selected model is mapped to a
 * concrete Vote subclass, and a generic wrapper is closed over that subclass for Newtonsoft to
 * deserialize. modelTypeSelected must therefore be set, and Awake must have built the mapping,
 * before parsing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Newtonsoft.Json;
using System.Reflection;

/// <summary>
/// Serializable pair of a name and a prefab, editable in the inspector.
/// </summary>
[System.Serializable]
public class Categorie {
    public string name;
    public GameObject prefab;
}

public class VoteManager_Data : MonoBehaviour
{
    public List<Vote> votes = new List<Vote>();
    /// <summary>
    /// One inner list per result group, filled in the order the JSON lists them.
    /// </summary>
    public List<List<Vote>> results = new List<List<Vote>>();
    public List<VoteParticipant> participants = new List<VoteParticipant>();
    [Header("Vote Data")]
    [SerializeField]
    public List<Subject> subjects;

    public Dictionary<VoteModelType, Type> voteTypeMappings;
    /// <summary>
    /// -1 marks that no vote viewer id has been set.
    /// </summary>
    public int idVoteViewer = -1;


    [Header("Vote Type")]
    public VoteType voteType;
    
    [Header("Vote Model")]
    public VoteModelType modelTypeSelected;

    [Header("Vote Phase")]
    public Phase phase = new Phase();

    void Awake(){
        // Only these four models can be parsed; any other model is logged and its data ignored.
        voteTypeMappings = new Dictionary<VoteModelType, Type>
        {
            { VoteModelType.KANO, typeof(PositionVote) },
            { VoteModelType.SWOT, typeof(MultipleVote) },
            { VoteModelType.POID_TOP, typeof(SingleVote) },
            { VoteModelType.YN, typeof(BoolVote) }
        };
    }

    public void SetIdVoteViewer(int id)
    {
        idVoteViewer = id;
    }

    public void SetSubject(List<Subject> subjects)
    {
        this.subjects = subjects;
    }

    public void SetVotes<T>(List<T> newVotes) where T : Vote
    {
        // Appends rather than replaces, so earlier votes stay.
        votes.AddRange(newVotes);
    }

    public void SetVotes(string json)
    {
        // For example, YN maps to BoolVote, so the JSON is read as VoteWrapper<BoolVote>.
        // Reflection then reads its public votes field and casts each entry to Vote.
        if (voteTypeMappings.TryGetValue(modelTypeSelected, out Type class_type))
        {
            Type wrapperType = typeof(VoteWrapper<>).MakeGenericType(class_type);
            object deserializedObject = JsonConvert.DeserializeObject(json, wrapperType);

            FieldInfo votesField = wrapperType.GetField("votes");
            if (votesField != null)
            {
                foreach (object vote in (IEnumerable)votesField.GetValue(deserializedObject))
                {
                    // New votes are appended to the existing ones; this method never clears the
                    // list.
                    votes.Add((Vote)vote);
                }
            }
            else
            {
                Debug.LogError("Field 'votes' not found on type " + wrapperType.Name);
                UserLogManager.Instance.AddLog(" Field votes not found on type : " + wrapperType.Name, "SetVotes", "Assets/Scripts/Vote/VoteManager_Data.cs", 66);
            }

        }else{
            Debug.LogError("ERROR : MODEL NOT RECOGNIZED -> " + modelTypeSelected);
            UserLogManager.Instance.AddLog($"Model not recognized : {modelTypeSelected}", "SetVotes", "Assets/Scripts/Vote/VoteManager_Data.cs", 73);
        }
    }

    public void SetResults(string json)
    {
        // Cleared first, so an unrecognised model or a missing field leaves results empty.
        results.Clear();
        if (voteTypeMappings.TryGetValue(modelTypeSelected, out Type class_type))
        {
            Type wrapperType = typeof(ResultVote<>).MakeGenericType(class_type);
            object deserializedObject = JsonConvert.DeserializeObject(json, wrapperType);

            FieldInfo resultsField = wrapperType.GetField("results");
            
            if (resultsField != null)
            {
                int i = 0;
                // The counter matches the index of the inner list just added; JSON [[a,b],[c]]
                // gives results[0] = {a,b} and results[1] = {c}.
                foreach (object votes_list in (IEnumerable)resultsField.GetValue(deserializedObject))
                {
                    results.Add(new List<Vote>());

                    foreach (object vote in (IEnumerable)votes_list)
                    {
                        results[i].Add((Vote)vote);
                    }
                    i++;
                }
            }
            else
            {
                Debug.LogError("Field 'results' not found on type " + wrapperType.Name);
                UserLogManager.Instance.AddLog("Field results not found on type : " + wrapperType.Name, "SetResults", "Assets/Scripts/Vote/VoteManager_Data.cs", 107);
            }
        }else{
            Debug.LogError("ERROR : MODEL NOT RECOGNIZED -> " + modelTypeSelected);
            UserLogManager.Instance.AddLog($"Model not recognized : {modelTypeSelected}", "SetResults", "Assets/Scripts/Vote/VoteManager_Data.cs", 115);
        }
    }

    /// <summary>
    /// Replaces all results with copies of the given lists, upcast to Vote.
    /// </summary>
    public void SetResults<T>(List<List<T>> result) where T : Vote
    {
        int i = 0;
        results.Clear();
        foreach (List<T> votes_list in result)
        {
            results.Add(new List<Vote>());
            
            results[i].AddRange(votes_list);
            i++;
        }
    }

    public void SetModelVote(VoteModelType modelType)
    {
        modelTypeSelected=modelType;   
    }

    public void SetTypeVote(VoteType voteType)
    {
        this.voteType = voteType;
    }

    public void SetTypeVote(string voteType)
    {
        // Enum.Parse is case-sensitive here and throws for a name that is not in VoteType.
        this.voteType = (VoteType)Enum.Parse(typeof(VoteType), voteType);
    }

    public void SetPhase(int valueVotePhase, int valueRemakeVotePhase)
    {
        phase.votePhase = valueVotePhase; 
        phase.remakeVotePhase = valueRemakeVotePhase;
    }
}
