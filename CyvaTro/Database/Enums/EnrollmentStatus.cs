// ReSharper disable once CheckNamespace

namespace CyvaTro.Database.Enums;

/// <summary>
/// The state of an enrollment kept on this station.
/// </summary>
public enum EnrollmentStatus
{
	/// <summary>
	/// The zero value, and so the status of any enrollment not given another one.
	/// </summary>
	New,
	Complete,
	SubmissionComplete,
	Transmitted,
	Invalid
}
