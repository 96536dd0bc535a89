using CyvaTro.Contracts.Models.Printing;

namespace CyvaTro.Contracts.Abstract;

/// <summary>
/// Represents a rectangular region that is printable on a card. Returned from Print request, as not all
/// prints are the same. Used to perform ROI scan for QC operation.
/// </summary>
public interface IPrintFeature
{
    /// <summary>
    /// Region of interest where feature is printed on card. X, Y, Width, and Height, are all normalized to
    /// the row data of an existing fingerprint result. Normalizing the region allows Quality Check operation
    /// to not have to know the capture profile (DPI) in advance.
    /// </summary>
    /// <value>Normalized <see cref="Rect"/> value</value>
    Rect ROI { get; set; }
}
