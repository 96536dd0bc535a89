namespace CyvaTro.Libraries.IntegratedBiometrics.Enums;

/// <summary>
/// The kinds of image the scanner is asked to capture.
/// </summary>
public enum ImageType
{
    /// <summary>
    /// Maps to TYPE_NONE in GetImageType, as any value outside this list does.
    /// </summary>
    None,
    FlatSingleFinger,
    FlatTwoFingers,
    FlatThreeFingers,
    FlatFourFingers,
    RolledSingleFinger
}
