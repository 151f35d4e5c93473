#pragma warning disable 1591

/// <summary>Options to define how a Transform should be synchronized by a PhotonView.</summary>
public enum OnSerializeTransform
{
    /// <summary>Only synchronize the position.</summary>
    OnlyPosition,

    /// <summary>Only synchronize the rotation.</summary>
    OnlyRotation,

    /// <summary>Only synchronize the scale.</summary>
    OnlyScale,

    /// <summary>Synchronize the position and the rotation.</summary>
    PositionAndRotation,

    /// <summary>Synchronize position, rotation and scale.</summary>
    All
}
