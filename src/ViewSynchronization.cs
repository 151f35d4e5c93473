#pragma warning disable 1591

/// <summary>States the synchronization options for a PhotonView of type Unreliable On Change, Reliable Delta Compressed or Unreliable</summary>
public enum ViewSynchronization
{
    /// <summary>Turns synchronization off, except for OnPhotonSerialize calls and object instantiation</summary>
    Off,

    /// <summary>
    /// Sends updates only if they change, using delta compression and reliable, ordered transport
    /// </summary>
    ReliableDeltaCompressed,

    /// <summary>Sends updates even if they didn't change. Uses unreliable transport</summary>
    Unreliable,

    /// <summary>Sends updates only on change, using unreliable transport</summary>
    UnreliableOnChange,
}
