/*
 * Downloads license bytes over HTTP for a station, product and hardware id. It returns null after
 * logging the response body when the server answers with a non-success status.
 */
using Flurl;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Libraries.Fenlaza.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using System.ComponentModel.Composition;
using System.Diagnostics;

namespace CyvaTro.Libraries.Fenlaza.Services;

[Export(typeof(IFenlazaLicenseService))]
public class FenlazaLicenseService : IFenlazaLicenseService
{
	private readonly IEventWriter _eventWriter;
	private readonly IWebsiteInfoDataAccess _websiteInfo;

	[ImportingConstructor]
	public FenlazaLicenseService(IEventWriter eventWriter,
		IWebsiteInfoDataAccess websiteInfo)
	{
		_eventWriter = eventWriter;
		_websiteInfo = websiteInfo;
	}

	public async Task<byte[]?> GetOrCreateLicenseAsync(string stationId, string hardwareId)
	{
		const string fenlazaProduct = "fenlaza";
		// Example: stationId "S1" and hardwareId "H1" give the enrollment base URL followed by
		// /License/S1/fenlaza/H1. AllowAnyHttpStatus stops Flurl from throwing on error codes, so
		// the status check below handles them.
		var result = await _websiteInfo.ApimEnrollment
			.AppendPathSegments("License", stationId, fenlazaProduct, hardwareId)
			.AllowAnyHttpStatus()
			.GetAsync();

		if (result.ResponseMessage.IsSuccessStatusCode)
		{
			var bytes = await result.GetBytesAsync();
			return bytes;
		}
		else
		{
			// The error body is only logged. Callers see only the null result.
			var error = await result.GetStringAsync();
			_eventWriter?.Write(error, "Innovatrix GenerateLicenseAsync failed", EventLogEntryType.Error);
			return null;
		}
	}
}
