using System;

/// <summary>Flags to tell which kind of custom properties are affected.</summary>
[Flags]
public enum PropertyTypeFlag : byte
{
    None = 0,
    Game = 1,
    Actor = 2,
    /// <summary>
    /// Game and Actor combined, 1 | 2.
    /// </summary>
    GameAndActor = 3
}
