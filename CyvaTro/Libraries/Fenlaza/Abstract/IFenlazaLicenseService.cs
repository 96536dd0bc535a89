namespace CyvaTro.Libraries.Fenlaza.Abstract;

/// <summary>
/// Resolves the license bytes for one station and hardware identifier pair.
/// </summary>
public interface IFenlazaLicenseService
{
	/// <summary>
	/// Get the license for the fenlaza segmention. This service may require a new licens or a renewal.
	/// </summary>
	/// <param name="stationId">Station id.</param>
	/// <param name="hardwareId"> The hardware identifier.</param>
	/// <returns>The license bytes</returns>
	Task<byte[]> GetOrCreateLicenseAsync(string stationId, string hardwareId);
}
