namespace CyvaTro.Contracts.Enums;

/// <summary>
/// Specifies which FIP 71 field should be formatted when building fingerprint capture record.
/// </summary>
public enum FingerprintType
{
    /// <summary>
    /// Rolled is 0, so an unset value formats as a rolled capture.
    /// </summary>
    Rolled, // use normal fmr field
    Flat // use fip71 fmr field and fp subfield
}
