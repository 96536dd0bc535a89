using System.ComponentModel.DataAnnotations;

namespace CyvaTro.Contracts.Enums;

/// <summary>
/// Values are derived from the
/// <see href="https://efts.fbi.gov/eftswiki/index.php/Record_CBN6_-_Approved_SubCodes_by_Account">EFTS</see>
/// specification wiki.
/// </summary>
public enum EnrollmentStatus
{
    /// <summary>
    /// EFTS Subcode PREE - Identity has scheduled an appointment at an enrollment location
    /// </summary>
    [Display(Name = "PreEnrolled")]
    PreEnrolled,

    /// <summary>
    /// EFTS Subcode "ENRT" - Identity has completed enrollment
    /// </summary>
    [Display(Name = "Enrolled")]
    Enrolled,

    /// <summary>
    /// EFTS Subcode "RDYT" - Identity is awaiting transmission
    /// </summary>
    [Display(Name = "Ready to Transmit")]
    ReadyToTransmit,

    /// <summary>
    /// EFTS Subcode "TRNT" - Submission has been received by the server, file is
    /// waiting to be uploaded to the SFTP directory.
    /// </summary>
    [Display(Name = "Transmitting")]
    Transmitting,

    /// <summary>
    /// EFTS Subcode "TRST" - Submission is verified to be valid and submitted
    /// to STERLING API.
    /// </summary>
    [Display(Name = "Transmitted")]
    Transmitted,

    /// <summary>
    /// EFTS Subcode "ACKT" - Identity has been transmitted and FBI has responded with acknowledgment
    /// </summary>
    [Display(Name = "ACKT")]
    Acknowledged,

    /// <summary>
    /// EFTS Subcode "ERRT" - FBI has responded with an error
    /// </summary>
    [Display(Name = "ERRT")]
    Errors,

    /// <summary>
    /// EFTS Subcode "NMST" - Identity has received a response from FBI indicating that the name provided has
    /// been assigned a different UUID than the current appointment has assigned.
    /// </summary>
    [Display(Name = "Name Discrepancy")]
    NameDiscrepancy,

    /// <summary>
    /// EFTS Subcode "PRNT" - Identity has received a request to print and a request to view the results
    /// </summary>
    [Display(Name = "Ready to PrintAndView")]
    ReadyToPrintAndView,

    /// <summary>
    /// EFTS Subcode "PRIT" - Identity has received a request to print results.
    /// </summary>
    [Display(Name = "Ready to Print")]
    ReadyToPrint,

    /// <summary>
    /// EFTS Subcode "QCRT" - Identity has received a request to view results. NOTE: "View & QC" need to have
    /// QC TRUE added to Request BucketA/BucketF prior to moving forward.
    /// </summary>
    [Display(Name = "Ready for Quality Check and View")]
    ReadyForQualityCheckAndView,

    /// <summary>
    /// EFTS Subcode "QCIT" - Only QC!
    /// </summary>
    [Display(Name = "Ready for Quality Check")]
    ReadyForQualityCheck,

    /// <summary>
    /// EFTS Subcode "SRE" - SPECIAL RESULTS ARE READY
    /// </summary>
    [Display(Name = "SRE")]
    ReadyToView,

    /// <summary>
    /// EFTS Subcode "VIWT" - Identity has viewed results
    /// </summary>
    [Display(Name = "Viewed")]
    Viewed,

    /// <summary>
    /// EFTS Subcode "BILT" - Identity has been invoiced for the EFTS transaction
    /// </summary>
    [Display(Name = "Billed")]
    Billed,

    /// <summary>
    /// Identity has not been printed and archived
    /// </summary>
    [Display(Name = "Archived")]
    Archived,

    /// <summary>
    /// Members have implicit values in declaration order, so if these are stored as numbers, new
    /// statuses belong after Deleted.
    /// </summary>
    [Display(Name = "Deleted")]
    Deleted
}
