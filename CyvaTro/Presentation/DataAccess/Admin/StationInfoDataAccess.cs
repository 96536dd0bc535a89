/*
 * Talks to the station endpoints on the enrollment API and to the authorization endpoint on the
 * main Api. SendVersionInfoAsync posts this station's location, version and architecture.
 * GetStationSettingsAsync downloads the settings for the configured location, copies parts of them
 * into the station store and administration settings, stores an encrypted PDF license key, and
 * sets the static AES entropy. GetApiKeyAsync downloads a key with the current user's token and
 * puts it on the per-host client for the Apim address. When Apim and Api are the same address, it
 * also adds the bearer token there. The other two calls set no headers themselves, and
 * GetApiKeyAsync is the only member here that configures those clients.
 */
using System;
using System.ComponentModel.Composition;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using CyvaTro.Concrete;
using CyvaTro.Contracts.Models.Settings;
using CyvaTro.Contracts.Models.Station;
using CyvaTro.Integration.Common.Extensions;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;
using CyvaTro.Presentation.Models;
using CyvaTro.Presentation.Services;

namespace CyvaTro.Presentation.DataAccess.Admin
{
  /// <summary>
  /// Admin Station Information Data Access
  /// </summary>
  [Export(typeof(IStationInfoDataAccess))]
  public class StationInfoDataAccess : IStationInfoDataAccess
  {
    private readonly ICurrentUser _currentUser;
    private readonly IStationInfoStore _stationInfo;
    private readonly IPasswordSecurity _passwordSecurity;
    private readonly AdministrationSettings _administrationSettings;
    private readonly PdfSettings _pdfSettings;
    private readonly IWebsiteInfoDataAccess _websiteInfoDataAccess;

    /// <summary>
    /// Initialize with imported services
    /// </summary>
    /// <param name="_currentUser">Current logged-in user</param>
    /// <param name="_websiteInfo">Website information (environment)</param>
    [ImportingConstructor]
    public StationInfoDataAccess(ICurrentUser _currentUser, IWebsiteInfoDataAccess _websiteInfo, IStationInfoStore _stationInfoStore,
                                 IPasswordSecurity _passwordSecurity, AdministrationSettings _administrationSettings,
                                 PdfSettings _pdfSettings)
    {
      // The parameter has the same name as the field, so this. is required; without it the
      // parameter would be assigned to itself and the field would stay null.
      this._currentUser = _currentUser;
      _websiteInfoDataAccess = _websiteInfo;
      _stationInfo = _stationInfoStore;
      this._passwordSecurity = _passwordSecurity;
      this._administrationSettings = _administrationSettings;
      this._pdfSettings = _pdfSettings;
    }

    public async Task SendVersionInfoAsync()
    {
      // With no location, or when offline, nothing is sent and the task completes quietly.
      if (string.IsNullOrEmpty(_administrationSettings.Location)) { return; }
      if (_currentUser.IsOffline) { return; }
      try {
        // Architecture reflects the operating system, not the process: a 32-bit process on 64-bit
        // Windows still reports x64.
        var info = new StationInformation {
          Location = _administrationSettings.Location,
          Version = Assembly.GetEntryAssembly().GetName().Version.ToString(),
          StationType = StationType.Lite,
          Architecture = Environment.Is64BitOperatingSystem ? "x64" : "x86"
        };

        await _websiteInfoDataAccess.ApimEnrollment
          .AppendPathSegments("kiosk", "station")
          .PostJsonAsync(info);

      }
      catch (FlurlHttpException error) {
        // The server's response body becomes the message, falling back to Flurl's own message when
        // the body is empty. Callers see ApplicationException; exceptions other than
        // FlurlHttpException pass through unchanged.
        var responseString = await error.GetResponseStringAsync();
        if (string.IsNullOrEmpty(responseString)) { responseString = error.Message; }
        throw new ApplicationException(responseString);
      }
    }

    public async Task GetStationSettingsAsync()
    {
      if (string.IsNullOrEmpty(_administrationSettings.Location)) { return; }
      // Makes a GET to {ApimEnrollment}/kiosk/station/settings/{Location}. There is no catch, so
      // HTTP failures reach the caller before any state is changed.
      var settings = await (_websiteInfoDataAccess.ApimEnrollment
        .AppendPathSegments("kiosk", "station", "settings", _administrationSettings.Location)
        .GetAsync())
        .ReceiveJson<StationSettings>();

      // ORI and ShowLocationQRCode are copied before Save, so the persisted administration
      // settings match the downloaded ones.
      _stationInfo.Settings = settings;
      _administrationSettings.ORI = settings.ORI;
      _administrationSettings.ShowLocationQRCode = settings.ShowLocationQRCode;
      _administrationSettings.Save();

      // Fresh entropy is made on every call, and the key is wrapped in a SecureString via
      // NetworkCredential before encryption. Both are stored as base64, and decrypting needs the
      // pair. An empty key leaves the previous license values untouched.
      if (!string.IsNullOrEmpty(settings.IronPdfKey)) {
        var entropy = _passwordSecurity.CreateEntropy();
        var secureString = new NetworkCredential(string.Empty, settings.IronPdfKey).SecurePassword;
        var encryptedPassword = _passwordSecurity.EncryptPassword(secureString, entropy);

        _pdfSettings.LicenseEntropy = Convert.ToBase64String(entropy);
        _pdfSettings.LicenseKey = Convert.ToBase64String(encryptedPassword);
        _pdfSettings.Save();
      }

      // This is a static assignment, so it affects every PasswordSecurity user in the process. It
      // runs even when the value is null.
      PasswordSecurity.AesEntropy = settings.AesEntropy;
    }

    public async Task GetApiKeyAsync()
    {
      // On HTTP failure DownloadApiKeyAsync throws ApplicationException, so none of the client
      // setup below happens.
      var apiKey = await DownloadApiKeyAsync();
      if (!string.IsNullOrWhiteSpace(apiKey)) {
        _websiteInfoDataAccess.Apim.GetOrSetClientByHost(builder => builder.WithHeader("Ocp-Apim-Subscription-Key", apiKey));
      }

      if (string.IsNullOrWhiteSpace(_websiteInfoDataAccess.Apim)) return;

      if (!_websiteInfoDataAccess.Apim.Trim('/')
          .Equals(_websiteInfoDataAccess.Api?.Trim('/'), StringComparison.InvariantCultureIgnoreCase)) return;

      // Without a user token, only the key header is set.
      if (_currentUser?.TokenResponse?.AuthToken is null) return;

      // Both the Apim host and the enrollment host get the current token.
      _websiteInfoDataAccess.Apim.GetOrSetClientByHost(builder => builder.WithOAuthBearerToken(_currentUser.TokenResponse.AuthToken));
      _websiteInfoDataAccess.ApimEnrollment.GetOrSetClientByHost(builder => builder.WithOAuthBearerToken(_currentUser.TokenResponse.AuthToken));
    }

    /// <summary>
    /// Gets the Api portal key and installs it in the default header
    /// </summary>
    /// <returns></returns>
    private async Task<string> DownloadApiKeyAsync()
    {
      try {
        // Makes a GET to {Api}/api/authorization/keys. The bearer token may be null when no user
        // token exists.
        return await _websiteInfoDataAccess.Api
          .AppendPathSegments("api", "authorization", "keys")
          .WithOAuthBearerToken(_currentUser?.TokenResponse?.AuthToken)
          .GetStringAsync();
      }
      catch (FlurlHttpException) {
        // The original exception is discarded, so its status and body are lost.
        throw new ApplicationException("Unable to get api portal key");
      }
    }
  }
}
