using CyvaTro.Database.Enums;
using CyvaTro.Efts.Enums;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Entities;

/// <summary>
/// An enrollment kept on this station (one EFTS file in the EFTS folder).
/// </summary>
public class Enrollment
{
	public Guid EnrollmentId { get; set; }

	/// <summary>
	/// New is the first member, so an enrollment that is never given a status reads as New.
	/// </summary>
	public EnrollmentStatus EnrollmentStatus { get; set; }

	public string? TOT { get; set; }

	public string? DAI { get; set; }

	public string? ORI { get; set; }

	public string? TCN { get; set; }

	/// <summary>
	/// Filled from DAT, or today's date when no date is read.
	/// </summary>
	public DateTime DateTime { get; set; }

	/// <summary>
	/// Set only while empty, so a type changed later, such as "COP Ink", is kept on re-import.
	/// </summary>
	public string? EnrollmentType { get; set; }

	public string? FirstName { get; set; }

	public string? LastName { get; set; }

	public string? EmployeeId { get; set; }

	public string? ApplicantId { get; set; }

	public bool IsCollector { get; set; }

	public string? DCN { get; set; }

	public string? EndorsementFinger { get; set; }

	public EndorsementType? EndorsementType { get; set; }

	public string? ATI { get; set; }

	public CaptureProfile CaptureProfile { get; set; }
}
