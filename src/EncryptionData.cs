#pragma warning disable 1591

/// <summary>
/// Byte keys for the values in an encryption setup message.
/// </summary>
public static class EncryptionDataParameters
{
    /// <summary>Key for encryption mode which server should use.</summary>
    public const byte Mode = 0;

    /// <summary>Key for first secret used by modes 1 and 2.</summary>
    public const byte Secret1 = 1;

    /// <summary>Key for second secret used by mode 2.</summary>
    public const byte Secret2 = 2;
}

public enum EncryptionMode
{
    PayloadEncryption,
    /// <summary>
    /// Explicit value 10, so members are not numbered in sequence.
    /// </summary>
    DatagramEncryption = 10,
}
