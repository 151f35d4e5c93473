#pragma warning disable 1591

// ReSharper disable InconsistentNaming
public enum AuthModeOption
{
    /// <summary>
    /// Ways to authenticate the connection.
    /// </summary>
    Auth,
    AuthOnce,
    AuthOnceWss
}
