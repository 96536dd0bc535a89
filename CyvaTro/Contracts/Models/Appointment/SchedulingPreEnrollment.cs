/*
 * Carries the station-info data for a scheduled appointment: client and location IDs, applicant
 * name and contact details, appointment type, card printing options, device requirements, result
 * options and ID document details. Members marked required must be set in the object initializer,
 * though several of them still accept null. IsCardPrinting has no setter and is computed from
 * AppointmentTypeId each time it is read.
 */
using CyvaTro.Contracts.Enums;
using CyvaTro.Efts.Enums;

using System;
using System.Text.Json.Serialization;

namespace CyvaTro.Contracts.Models.Appointment;

public class SchedulingPreEnrollment
{
    #region GetStationInfo Response

    public string? AppointmentId { get; set; }
    public required Guid ClientId { get; set; }
    public required Guid LocationId { get; set; }
    public required string FirstName { get; set; }
    public required string? MiddleName { get; set; }
    public required string LastName { get; set; }
    public string? Suffix { get; set; }
    /// <summary>
    /// True only when AppointmentTypeId exactly matches one of two literal type IDs, with case
    /// counting; "FingerprintCards" gives true, while "fingerprintcards" gives false.
    /// </summary>
    public bool IsCardPrinting
    {
        get => AppointmentTypeId == "FingerprintCards" ||
               AppointmentTypeId == "FINRA-Card";
    }
    public required string? Email { get; set; }
    public required string? Phone { get; set; }

    public required string AppointmentTypeId { get; set; }
    public required string FingerprintCapture { get; set; }
    public string? LayoutType { get; set; }
    public short CardCopies { get; set; } = 1;
    public string? CardShipping { get; set; }
    public bool IsPrintingAvailable { get; set; }
    public bool IsAutoPrint { get; set; }
    public bool IsTransmitOnly { get; set; }
    public string? ClientDefaultShipping { get; set; }

    // Device Requirements:
    public required AppointmentTypeFingerprint Fingerprint { get; set; }
    /// <summary>
    /// Starts as an empty array, so callers can enumerate it without a null check when no capture
    /// types were set.
    /// </summary>
    public AppointmentTypeFingerprints[] FingerCaptureTypes { get; set; } = [];
    public AppointmentTypeSignature? Signature { get; set; }
    public AppointmentTypePhotograph? Photograph { get; set; }

    // Result Options:
    public string? CRI { get; set; }
    public string? SON { get; set; }
    public string? SOI { get; set; }
    public string? IPAC { get; set; }
    public bool IsBillApplicant { get; set; }

    public string? IdNumber { get; set; }
    public string? IdIssueDate { get; set; }
    public string? IdExpirationDate { get; set; }
    public string? IdDocumentType { get; set; }
    public string? IdDocumentCountry { get; set; }
    public string? IdDocumentState { get; set; }

    public string? ThirdPartyAgency { get; set; }
    public string? ProcessingAgency { get; set; }
    public bool IsRatingsVisible { get; set; }
    public string? Destination { get; set; }
    #endregion
}
