using System.Text.Json.Serialization;

namespace CyvaTro.Contracts.Enums;

/// <summary>
/// Corresponds to the flags that enable the services when processing the request:
/// "PrintMyCard" = $"{nameof(Printer)};{nameof(PrinterFingerprintCard)}";
/// "TakeMyPassportPhoto" = $"{nameof(Photograph)};{nameof(PhotographPassport)}";
/// "CaptureMyFingerPrints" = $"{nameof(Fingerprint)};{nameof(Scanner)};{nameof(ScannerFingerprintCard)}";
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum DeviceServices
{
    /// <summary>
    /// When present it means Rolled fingerprints are captured or scanned with TWAIN
    /// </summary>
    Fingerprint,        // FPT API

    /// <summary>
    /// Enables photo capture/multi-session
    /// </summary>
    Photograph,         // PPA API // EN only
    /// <summary>
    /// Serialized by name through JsonStringEnumConverter, so renaming a member breaks existing
    /// JSON, while reordering does not.
    /// </summary>
    PhotographPassport, // PPA API

    /// <summary>
    /// When missing it means Rolled fingerprints are scanned with TWAIN instead of 10Print driver
    /// </summary>
    // NOTE: PrinterPassport ONLY when Photograph is selected.
    // PrinterPassport = PrinterPassportPrinting ("PPP")
    Printer,            // PPP API // EN only
    /// <summary>
    /// The flag strings in the summary are built from these names with nameof and joined by ';', so
    /// renaming a member changes those strings too.
    /// </summary>
    PrinterFingerprintCard, // PPP API
    PrinterPassport,     // PPP API

    /// <summary>
    /// Enables Flat fingerprint and card scan capturing capability
    /// </summary>
    Scanner, // EN only
    ScannerFingerprintCard,

    /// <summary>
    /// When present it means the signature field is displayed or is pre-filled. When missing the signature field is hidden or is not pre-filled with above information.
    /// </summary>
    Signature, // PPA API
}
