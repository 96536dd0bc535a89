using CyvaTro.Contracts.Models.Printing.PrintFeatures;
using CyvaTro.Efts.Enums;
using System.Collections.Generic;

namespace CyvaTro.Contracts.Models.Printing;

/// <summary>
/// Represents an applicant information card layout.
/// </summary>
public class CardLayout
{
    /// <summary>
    /// Value describing the source DPI of the card. Windows meshes up at 96dpi.
    /// </summary>
    public const double SourceDpi = 96;

    /// <summary>
    /// Value describing the input DPI of the card. 500dpi should be the standard value.
    /// </summary>
    public const double InputDpi = 500;

    /// <summary>
    /// Value describing the output DPI of the card. 1200dpi is required.
    /// </summary>
    public const double TargetDpi = 1200;

    /// <summary>
    /// Identifier for the card layout.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// The <see cref="CaptureProfile"/>s supported by the card layout.
    /// </summary>
    public CaptureProfile[]? CaptureProfile { get; set; }

    /// <summary>
    /// Width of the card in pixels.
    /// </summary>
    public double Width { get; set; }

    /// <summary>
    /// Height of the card in pixels.
    /// </summary>
    public double Height { get; set; }

    /// <summary>
    /// Relative path to the card layout's underlying card template file.
    /// </summary>
    public string? Path { get; set; }

    /// <summary>
    /// The <see cref="PrintFeatures.FingerprintFeature"/>s supported by the card layout.
    /// </summary>
    public IEnumerable<FingerprintFeature> FingerprintFeatures { get; set; } = [];

    /// <summary>
    /// The <see cref="PrintFeatures.SignatureFeature"/>s supported by the card layout.
    /// </summary>
    public IEnumerable<SignatureFeature> SignatureFeatures { get; set; } = [];

    /// <summary>
    /// The <see cref="PrintFeatures.TextFeature"/>s supported by the card layout.
    /// </summary>
    public IEnumerable<TextFeature> TextFeatures { get; set; } = [];
}
