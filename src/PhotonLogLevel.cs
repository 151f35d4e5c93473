#pragma warning disable 1591

/// <summary>Used to define the netDebugLevel in PhotonNetwork.SetLogLevel.</summary>
public enum PhotonLogLevel
{
    /// <summary>Only errors are logged to debugLogger.</summary>
    ErrorsOnly,

    /// <summary>Errors and several events get logged (some internals too).</summary>
    Informational,

    /// <summary>Most PUN control methods log action and results to the unity debugLogger.</summary>
    Full,
}
