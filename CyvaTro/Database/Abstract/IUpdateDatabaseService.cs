using System.Threading.Tasks;
using CyvaTro.Abstract;
using CyvaTro.Database.Entities;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Abstract;

/// <summary>
/// The two async overloads create or update an enrollment from an eft, either in storage or in
/// memory. Update is synchronous and takes an existing enrollment. captureProfile is null when
/// omitted.
/// </summary>
public interface IUpdateDatabaseService
{
	/// <summary>
	/// Updates entry in database from an eft file in storage.
	/// </summary>
	/// <param name="eftsFileInfo">Location of the eft file to create / update enrolllment from.</param>
	Task UpdateDatabaseAsync(IEftsFileInfo eftsFileInfo);

	/// <summary>
	/// Updates entry in database from an eft in memory.
	/// </summary>
	/// <param name="eftsFile">eft in memory to create / update enrolllment from.</param>
	/// <param name="captureProfile">The profile to import the capture from.</param>
	Task UpdateDatabaseAsync(EftsFile eftsFile, CaptureProfile? captureProfile = default);

	/// <summary>
	/// Updates entry in database from an eft in storage and an enrollment.
	/// </summary>
	/// <param name="enrollment">The enrollment to have updated.</param>
	/// <param name="eftsFile">eft in memory.</param>
	void Update(Enrollment enrollment, EftsFile eftsFile);
}
