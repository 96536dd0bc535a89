using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Abstract;

public interface ISyncDatabaseService
{
	/// <summary>
	/// The nullable bool allows three outcomes: true, false, or null.
	/// </summary>
	Task<bool?> SyncDatabaseAsync();
}
