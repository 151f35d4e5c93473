#pragma warning disable 1591

/// <summary>
/// Types of rooms you can join. This will effect the room if tried to join.
/// </summary>
public enum JoinMode : byte
{
    /// <summary>
    /// Defines how a join request treats a room that is missing or was left before.
    /// </summary>
    Default,

    CreateIfNotExists,

    JoinOrRejoin,

    RejoinOnly,
};

internal enum JoinType
{
    CreateRoom,
    JoinRoom,
    JoinRandomRoom,
    JoinOrCreateRoom
};
