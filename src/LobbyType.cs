#pragma warning disable 1591

/// <summary>
/// Values 0, 2 and 3 are set explicitly; 1 is not used.
/// </summary>
public enum LobbyType : byte
{
    /// <summary>
    /// This lobby is used unless another is defined by game or JoinLobby.
    /// The room list will be sent as array (not suited for large counts).
    /// </summary>
    Default = 0,

    /// <summary>
    /// Room-lists are queried from the Master Server's SQL database.
    /// </summary>
    SqlLobby = 2,

    /// <summary>
    /// This lobby works almost like SqlLobby, except that it queries rooms asynchronously.
    /// </summary>
    AsyncRandomLobby = 3
}
