using System.Threading.Tasks;
using CyvaTro.Database.Entities;
using CyvaTro.Efts;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Abstract;

/// <summary>
/// Resolves the enrollment for an eft. Callers must handle a null result when nothing matches.
/// </summary>
public interface IEnrollmentFindFactory
{
	/// <summary>
	/// Finds the enrollment based on the eft.
	/// </summary>
	/// <param name="eftsFile">The eft to find the enrollment by.</param>
	/// <returns>Returns the enrollment for the expected eft or null.</returns>
	Task<Enrollment?> GetEnrollmentAsync(EftsFile eftsFile);
}
