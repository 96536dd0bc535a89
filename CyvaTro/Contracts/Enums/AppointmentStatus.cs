namespace CyvaTro.Contracts.Enums;

/// <summary>
/// Stored as short with implicit values in declaration order, so inserting or reordering members
/// changes every later stored number.
/// </summary>
public enum AppointmentStatus : short
{
    Invited, // E0, 121
    Scheduled, // 109
    Arrived, // current appointment in StationController

    Capturing, // EC, 

    Captured, // 108

    Sterling, // 112, Will not make this public
    Merged, // 001 (Not currently used)

    Billed, // E7
    Paid, // 103

    Submitting, // E2, (Meaning that Submitter has moved files to processing directory)
    Submitted, // 104

    NoShow, // E1
    Canceled, // E8
    Deleted,

    PaymentFailed, // E3
    PaymentVoided, // E5
    PaymentRefunded, // E6

    EftsDownloaded, // E9

    // Doesn't mean transaction transformed to treatment
    Transformed, // U

    ResponseAdded, // XX

    Modified, // EA

    PhotoUploaded, // 113

    SignatureUploaded, // 114

    PhotoDownloaded, // 115

    SignatureDownloaded,

    EftsUploaded, // 110

    SterlingOrderDownloaded,

    /// <summary>
    /// Printing statuses are last; append new members after them to keep existing values stable.
    /// </summary>
    PrintingInitiated,
    PrintingSuccessful,
    PrintingRetried,
    PrintingFailed
}
