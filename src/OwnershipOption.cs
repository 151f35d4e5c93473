#pragma warning disable 1591

/// <summary>
/// Options for a PhotonView's ownership transfers.
/// </summary>
/// <remarks>
/// When you use PhotonView.RequestOwnership, the current owner might have to allow the transfer (or even check it in a specific game situation).
/// This value defines who is informed when someone wants to own a PhotonView. Based on this setting, the ownership request might be automatically
/// successful or distributed to the current owner (who then can reject/ignore the request).
/// </remarks>
public enum OwnershipOption
{
    /// <summary>
    /// Ownership can't be transfered with RequestOwnership (which the client can call).
    /// Instead, PhotonView.TransferOwnership has to be used.
    /// </summary>
    /// <remarks>
    /// In this case, transfer of ownership could be part of the game flow. This is also useful to make the current owner decide who becomes their successor.
    /// </remarks>
    Fixed,

    /// <summary>
    /// Ownership can be taken away from the current owner, which immediately loses ownership (without callback).
    /// </summary>
    /// <remarks>
    /// Useful in games where players can't withold ownership of PhotonView.
    /// With this setting, you don't have to implement how the previous owner should handle the transfer (loss).
    /// </remarks>
    Takeover,

    /// <summary>
    /// Ownership requests get forwarded to current owner which can approve or deny the transfer.
    /// </summary>
    /// <remarks>
    /// Useful in conjunction with a turn-based gameflow to wait for the current owner to be done.
    /// </remarks>
    Request
}
