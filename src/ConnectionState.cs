/*
 * Names a client's connection stages, numbered from zero in order.
 */
#pragma warning disable 1591

public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication,
}
