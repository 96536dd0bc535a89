/*
 * Holds a pre-enrollment summary: applicant name and ID, requested device services and capture
 * profile, result delivery options, and ID document details. Most fields are optional strings.
 * CaptureProfile defaults to None and is written to JSON as its name, and CardCopies defaults to
 * one. Two helpers build display forms of the name.
 */
using CyvaTro.Contracts.Enums;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;

using System.Text.Json.Serialization;

namespace CyvaTro.Contracts.Models.Appointment;

public class PreEnrollmentDataSummary
{
    // Personal:
    public Name Name { get; set; }
    public string? ApplicantId { get; set; }

    // Services:
    public string? AppointmentTypeId { get; set; }
    /// <summary>
    /// The converter makes JSON carry the enum member name rather than its number.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public CaptureProfile CaptureProfile { get; set; } = CaptureProfile.None;
    public DeviceServices[]? RequestedServices { get; set; }

    // Result Delivery: (SCHEDULING)
    public string? TOT { get; set; }
    public string? Email { get; set; }
    public string? Phone { get; set; }
    public short CardCopies { get; set; } = 1;
    public string? CardShipping { get; set; }
    public string? CardLayoutType { get; set; }
    public bool IsPrintingAvailable { get; set; } = false;
    public bool IsAutoPrint { get; set; } = false;
    public bool IsTransmitOnly { get; set; } = false;
    public bool IsBillApplicant { get; set; }

    /// <summary>
    /// Determines if ratings are shown on the Completion Page in CyvaTro Contracts.
    /// </summary>
    public bool IsRatingsVisible { get; set; }

    public string? IdNumber { get; set; }
    public string? IdIssueDate { get; set; }
    public string? IdExpirationDate { get; set; }
    public string? IdDocumentType { get; set; }
    public string? IdDocumentCountry { get; set; }
    public string? IdDocumentState { get; set; }

    public string? ThirdPartyAgency { get; set; }
    public string? ProcessingAgency { get; set; }


    /// <summary>
    /// Falls back to the last name alone when the first name is null or empty; otherwise First
    /// "Jane" and Last "Doe" give "J. Doe".
    /// </summary>
    public string GetAbbreviatedName()
    {
        if (Name.First == null || Name.First.Length == 0)
            return Name.Last;
        return $"{Name.First[0]}. {Name.Last}";
    }

    /// <summary>
    /// Joins first and last with one space; a null first name is treated as empty, so the result is
    /// " Doe".
    /// </summary>
    public string GetApplicantName() => Name.First + " " + Name.Last;
}
