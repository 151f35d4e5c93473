#pragma warning disable 1591

/// <summary>Options to define how the Rigidbody component of a networked object gets synchronized by the PhotonView.</summary>
public enum OnSerializeRigidBody
{
    /// <summary>Only velocity gets synchronized.</summary>
    OnlyVelocity,

    /// <summary>Only angular velocity gets synchronized.</summary>
    OnlyAngularVelocity,

    /// <summary>Synchronize both velocity and angular velocity</summary>
    All,
}
