using System.Threading.Tasks;
using CyvaTro.Database.Entities;
using CyvaTro.Efts;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Abstract;

/// <summary>
/// Looks up an enrollment from an eft. Callers should check IsValid for the eft first, and a null
/// result from FindByEftAsync means no enrollment matched.
/// </summary>
public interface IEnrollmentFinder
{
	/// <summary>
	/// Indicates that this merchant can behave by default.
	/// </summary>
	bool IsDefault { get; }

	/// <summary>
	/// Checks if the enrollment validations are proper.
	/// </summary>
	/// <param name="eftsFile">The eft to find the enrollment by.</param>
	/// <returns>Returns true if the validations are correct, false if otherwise.</returns>
	bool IsValid(EftsFile eftsFile);

	/// <summary>
	/// Finds the enrollment given the eft.
	/// </summary>
	/// <param name="eftFile">The eft to find the enrollment by.</param>
	/// <returns>Returns the enrollment for the expected eft or null.</returns>
	Task<Enrollment?> FindByEftAsync(EftsFile eftFile);
}
