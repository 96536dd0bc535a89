/*
 * Fetches the segmentation license and saves it to disk once, as a startup initialization step.
 * The host checks CanExecute, which is true only while the license file is missing. ExecuteAsync
 * then reads the station id from AdministrationSettings.Location and the machine's hardware id
 * from the SDK. It asks the license service for the bytes and writes them to
 * LicenseDirectory/Segmentation.lic. FenlazaSegmentation later reads that same file, so this step
 * must run before the first segmentation.
 */
using Fenlaza.ISegLib;
using Fenlaza.ISegLib.Enums;
using CyvaTro.Abstract;
using CyvaTro.Libraries.Fenlaza.Abstract;
using CyvaTro.Models;
using System.ComponentModel.Composition;
using System.IO;

namespace CyvaTro.Libraries.Fenlaza.Licensing;

/// <summary>
/// Create a license for the innovatrix segmentor if not exists.
/// </summary>
internal class SegmentorLicense : IInitialization
{
	private readonly IFileLocations _fileLocations;
	private readonly IFenlazaLicenseService _fenlazaLicenseService;
	private readonly AdministrationSettings _administrationSettings;
	private readonly IMessageBox _messageBox;
	private readonly IEventWriter _eventWriter;

	/// <summary>
	/// Create a license for the innovatrix segmentor if not exists.
	/// </summary>
	[ImportingConstructor]
	public SegmentorLicense(IFileLocations fileLocations, IFenlazaLicenseService fenlazaLicenseService,
		AdministrationSettings administrationSettings, IMessageBox messageBox, IEventWriter eventWriter)
	{
		_fileLocations = fileLocations;
		_fenlazaLicenseService = fenlazaLicenseService;
		_administrationSettings = administrationSettings;
		_messageBox = messageBox;
		_eventWriter = eventWriter;
	}

	/// <summary>
	/// The file name is shared with FenlazaSegmentation.GetLicense, so both sides must keep using
	/// this property.
	/// </summary>
	public static string LicenseFile => "Segmentation.lic";

	public bool CanExecute => !LicenseFileExists;

	/// <summary>
	/// Success is re-derived from the file's presence on each read, and assignments are ignored.
	/// </summary>
	public bool OperationSuccessful
	{
		get => LicenseFileExists;
		set { }
	}

	/// <summary>
	/// Check if the license file exists.
	/// </summary>
	private bool LicenseFileExists => File.Exists(FileName);

	/// <summary>
	/// Execute.
	/// </summary>
	public async Task ExecuteAsync()
	{
		// GetHwid with AUTO lets the SDK choose how to compute the hardware id that the license is
		// bound to.
		var license = await GetOrCreateLicense(_administrationSettings.Location, ISegLib.GetHwid(ISegLibHwidMethod.AUTO));
		// A null result means no license was obtained, so no empty or partial file is written and
		// CanExecute stays true.
		if (license != null)
		{
			File.WriteAllBytes(FileName, license);
		}
	}

	private string FileName => Path.Combine(_fileLocations.LicenseDirectory, SegmentorLicense.LicenseFile);

	private async Task<byte[]> GetOrCreateLicense(string? stationId, string hardwareId)
	{
		// An empty station id cannot form the request path, so the user is told and nothing is
		// requested.
		if (string.IsNullOrEmpty(stationId))
		{
			_eventWriter.Write("SegmentorLicense: CreateLicense - The location is null, and can't create a license for hardware ID " + hardwareId);
			_messageBox.ShowError("The location is missing from your settings. Please amend this to proceed.", "Fenlaza License " + hardwareId);
			return null!;
		}

		var bytes = await _fenlazaLicenseService.GetOrCreateLicenseAsync(stationId, hardwareId);
		return bytes!;
	}
}
