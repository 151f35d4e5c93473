/// <summary>Defines the target players of an operation, for example, which players get an event.</summary>
public enum ReceiverGroup : byte
{
    /// <summary>All other players in the same room get this event.</summary>
    Others = 0,

    /// <summary>Everyone in the same room (as this client) will get this event.</summary>
    All = 1,

    /// <summary>Only the Master Client gets this event.</summary>
    MasterClient = 2,
}
