#pragma warning disable 1591

/// <summary>
/// Defines for which Photon server a client gets operation responses and events. This is used to control the target Photon Server.
/// </summary>
public enum ServerConnection
{
    /// <summary>Matchmaking and Lobby server.</summary>
    MasterServer,

    /// <summary>Room server. All gameplay happens here.</summary>
    GameServer,

    /// <summary>Initial connection that allows clients to map names to Photon Cloud endpoint ("regions").</summary>
    NameServer
}
