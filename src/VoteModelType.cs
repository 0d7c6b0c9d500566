/// <summary>
/// Vote models; VoteManager_Data maps each one to its vote class.
/// </summary>
public enum VoteModelType
{
    SWOT,
    KANO,
    YN,
    POID_TOP
}

/// <summary>
/// OBO: one subject after the other; ALL: every subject at once. Same order as the type dropdown.
/// </summary>
public enum VoteType
{
    OBO,
    ALL
}
