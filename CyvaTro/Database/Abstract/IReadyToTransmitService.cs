using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CyvaTro.Database.Entities;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Abstract;

/// <summary>
/// Count is synchronous and ListAsync is not, so the count can be read without awaiting the list.
/// </summary>
public interface IReadyToTransmitService
{
	/// <summary>
	/// Returns how many records to transmit.
	/// </summary>
	/// <returns>Count of items to transmit.</returns>
	int Count();

	/// <summary>
	/// Returns the list of enrollments that are ready to be transmitted to CyvaTro.
	/// </summary>
	/// <returns>Collection of enrollments in memory.</returns>
	Task<ObservableCollection<Enrollment>> ListAsync();
}
