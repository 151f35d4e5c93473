#pragma warning disable 1591

/// <summary>
/// Defines some types of matchmaking for joining random rooms.
/// </summary>
public enum MatchmakingMode : byte
{
    /// <summary>Keep filling up rooms (oldest first) and apply MaxPlayers as cap for each room.</summary>
    FillRoom,

    /// <summary>Distribute players across available rooms sequentially but take filter into account. Without filter, rooms get players evenly distributed.</summary>
    SerialMatching,

    /// <summary>Joining players get into a random room until MaxPlayers is hit for a room.</summary>
    RandomMatching,
}
