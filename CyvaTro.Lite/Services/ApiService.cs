/*
 * Talks to two backends. The Api base URL handles station lookup, technician login, signatures,
 * pre-enrollment and EFTS submission, while ApimEnrollment receives the station version report.
 * Calls made on a technician's behalf attach the bearer token from the app store, and
 * GetApimKeyAsync uses that token to fetch a subscription key, which it installs as a header for
 * the Apim client, so it must run after login. Most failures become false or null. Login and the
 * version update throw with the server's response text, and the key download throws with a fixed
 * message.
 */
using Flurl;
using Flurl.Http;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Contracts.Models.Billing;
using CyvaTro.Contracts.Models.Station;
using CyvaTro.Contracts.Models.Technician;
using CyvaTro.Efts;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Enums;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net.Http;
using System.Reflection;
using System.Security;
using System.Threading.Tasks;
using CyvaTro.Integration.Common.Extensions;

namespace CyvaTro.Lite.Services
{
    /// <summary>
    /// One shared instance per container.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ApiService : IApiService
    {
        /// <summary>
        /// Dependencies arrive through MEF property imports rather than a constructor.
        /// </summary>
        [Import]
        public IWebsiteInfoDataAccess WebsiteInfo { get; set; }

        [Import]
        public IAppStore AppStore { get; set; }

        [Import]
        public IPasswordSecurity PasswordSecurity { get; set; }

        /// <summary>
        /// True only when api/main answers with a success status; any FlurlHttpException, including
        /// timeouts and unreachable hosts, gives false.
        /// </summary>
        public async Task<bool> GetHeartbeat()
        {
            try
            {
                // The response is disposed by the using declaration because its body is never
                // read.
                using var response = await WebsiteInfo.Api.AppendPathSegments("api", "main").GetAsync();

                return response.ResponseMessage.IsSuccessStatusCode;
            }
            catch (FlurlHttpException)
            {
                return false;
            }
        }

        /// <summary>
        /// Any HTTP failure returns null, so callers cannot tell a station that is not found from a
        /// server that cannot be reached.
        /// </summary>
        public async Task<Station> GetStationAsync(string serialNo)
        {
            try
            {
                return await WebsiteInfo.Api
                    .AppendPathSegments("api", "station", serialNo)
                    .GetJsonAsync<Station>();
            }
            catch (FlurlHttpException)
            {
                return null;
            }
        }

        /// <summary>
        /// Same null-on-failure rule as GetStationAsync.
        /// </summary>
        public async Task<DeviceServices[]> GetStationCapabilities(string stationId)
        {
            try
            {
                return await WebsiteInfo.Api
                    .AppendPathSegments("api", "station", "capabilities", stationId)
                    .GetJsonAsync<DeviceServices[]>();
            }
            catch (FlurlHttpException)
            {
                return null;
            }
        }

        /// <summary>
        /// Reports the running build: the entry assembly's version, x64 or x86 from the operating
        /// system's bitness, and the Lite station type.
        /// </summary>
        public async Task UpdateStationVersionAsync(string stationId)
        {
            try
            {
                var station = new
                {
                    StationId = stationId,
                    Version = Assembly.GetEntryAssembly().GetName().Version.ToString(),
                    OsVersion = Environment.Is64BitOperatingSystem? "x64": "x86",
                    StationType = StationType.Lite
                };

                await WebsiteInfo.ApimEnrollment
                    .AppendPathSegments("kiosk","station")
                    .PostJsonAsync(station);
            }
            catch (FlurlHttpException ex)
            {
                // Prefers the server's response body as the message and falls back to the Flurl
                // message when the body is blank or whitespace.
                var responseString = await ex.GetResponseStringAsync();

                if (string.IsNullOrWhiteSpace(responseString)) responseString = ex.Message;

                throw new ApplicationException(responseString);
            }
        }

        /// <summary>
        /// The code is a path segment of an empty POST; any HTTP failure, not only a 401, becomes
        /// an UnauthorizedAccessException carrying the server text, or the Flurl message when the
        /// body is empty.
        /// </summary>
        public async Task<LoginResult> LoginUser(string code)
        {
            try
            {
                return await WebsiteInfo.Api
                    .AppendPathSegments("api", "technicianlogin", "login", code)
                    .PostAsync()
                    .ReceiveJson<LoginResult>();
            }
            catch (FlurlHttpException ex)
            {
                var responseString = await ex.GetResponseStringAsync();

                if (string.IsNullOrEmpty(responseString))
                    responseString = ex.Message;

                throw new UnauthorizedAccessException(responseString);
            }
        }

        /// <summary>
        /// The download sends AppStore's bearer token, so this must follow a login; the returned
        /// key is then passed through GetOrSetClientByHost as the Ocp-Apim-Subscription-Key header
        /// for the Apim endpoint.
        /// </summary>
        public async Task GetApimKeyAsync()
        {
            var apiKey = await DownloadApiKeyAsync();

            WebsiteInfo.Apim.GetOrSetClientByHost(builder => builder.WithHeader("Ocp-Apim-Subscription-Key", apiKey));
        }

        /// <summary>
        /// Any HTTP failure is replaced with a fixed message, so the server's reason is not passed
        /// on; with no AppStore, the null-conditional passes a null token instead of throwing.
        /// </summary>
        private async Task<string> DownloadApiKeyAsync()
        {
            try
            {
                return await WebsiteInfo.Api.AppendPathSegments("api", "authorization", "keys")
                    .WithOAuthBearerToken(AppStore?.TechnicianBearerToken)
                    .GetStringAsync();
            }
            catch (FlurlHttpException)
            {
                throw new ApplicationException("Unable to get api portal key");
            }
        }

        /// <summary>
        /// Compares against 200 exactly, so another success status such as 204 returns false even
        /// though Flurl throws no exception.
        /// </summary>
        public async Task<bool> RequestCodeEmail(string email)
        {
            try
            {
                var response = await WebsiteInfo.Api
                    .AppendPathSegments("api", "technicianlogin", "code", "email", email)
                    .PostAsync();

                return response.StatusCode == 200;
            }
            catch (FlurlHttpException)
            {
                return false;
            }
        }

        /// <summary>
        /// Same as RequestCodeEmail, but the phone number follows the code segment directly,
        /// without the email segment.
        /// </summary>
        public async Task<bool> RequestCode(string phone)
        {
            try
            {
                var response = await WebsiteInfo.Api
                    .AppendPathSegments("api", "technicianlogin", "code", phone)
                    .PostAsync();

                return response.StatusCode == 200;
            }
            catch (FlurlHttpException)
            {
                return false;
            }
        }

        /// <summary>
        /// Any 2xx status counts as success; the token in the path is separate from the bearer
        /// token sent in the header.
        /// </summary>
        public async Task<bool> RegisterSignature(string token, SignatureData signature)
        {
            try
            {
                var response = await WebsiteInfo.Api
                    .WithOAuthBearerToken(AppStore?.TechnicianBearerToken)
                    .AppendPathSegments("api", "technicianlogin", "register", "signature", token)
                    .PostJsonAsync(signature);

                return response.ResponseMessage.IsSuccessStatusCode;
            }
            catch (FlurlHttpException)
            {
                return false;
            }
        }

        /// <summary>
        /// The bare catch turns every failure, including JSON parsing errors, into false, which
        /// reads the same as "no signature".
        /// </summary>
        public async Task<bool> CheckTechnicianHasSignature(string token)
        {
            try
            {
                return await WebsiteInfo.Api
                    .WithOAuthBearerToken(AppStore?.TechnicianBearerToken)
                    .AppendPathSegments("api", "technicianlogin", "signature", token)
                    .GetJsonAsync<bool>();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same signature path that CheckTechnicianHasSignature uses, but with a username
        /// as the last segment; any error gives null.
        /// </summary>
        public async Task<SignatureData> GetTechnicianSignature(string username)
        {
            try
            {
                return await WebsiteInfo.Api
                    .WithOAuthBearerToken(AppStore?.TechnicianBearerToken)
                    .AppendPathSegments("api", "technicianlogin", "signature", username)
                    .GetJsonAsync<SignatureData>();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Only a 401 is rethrown, as an UnauthorizedAccessException with no message, so callers
        /// can tell an authorization failure apart from a missing name; every other HTTP failure
        /// returns null.
        /// </summary>
        public async Task<string> GetApplicantName(string code)
        {
            try
            {
                return await WebsiteInfo.Api
                    .WithOAuthBearerToken(AppStore?.TechnicianBearerToken)
                    .AppendPathSegments("api", "preenrollment", "name", code)
                    .GetStringAsync();
            }
            catch (FlurlHttpException ex)
            {
                if (ex.Call?.Response?.StatusCode == 401)
                    throw new System.UnauthorizedAccessException();

                return null;
            }
        }

        /// <summary>
        /// Null on any HTTP failure, so a wrong code or birth date looks the same as a server
        /// error.
        /// </summary>
        public async Task<PreEnrollmentDataSummary> ValidateRegistrationCode(string code, string monthDayOfBirth)
        {
            try
            {
                return await WebsiteInfo.Api
                    .WithOAuthBearerToken(AppStore?.TechnicianBearerToken)
                    .AppendPathSegments("api", "preenrollment", "barcodeDateOfBirth", code, monthDayOfBirth)
                    .GetJsonAsync<PreEnrollmentDataSummary>();
            }
            catch (FlurlHttpException)
            {
                return null;
            }
        }

        /// <summary>
        /// The loop ends with the charges when they are non-null. It returns null straight away
        /// when the server answers with null, since retry is cleared. After five HTTP failures it
        /// also returns null. Each failure first shows a modal with a Retry button through the UI
        /// dispatcher, so the next attempt waits until that modal closes; five errors in a row show
        /// five modals. If another modal is already open, ShowModal returns at once and the retry
        /// follows immediately.
        /// </summary>
        public async Task<AppointmentCharges> SubmitEFTS(EftsFile eftsFile, string username)
        {
            var maxAttempts = 5;
            var attempts = 0;
            var retry = true;

            while (attempts < maxAttempts & retry)
            {
                try
                {
                    // The file is serialized again for each attempt.
                    var byteArrayContent = new ByteArrayContent(eftsFile.Serialize());

                    var charges = await WebsiteInfo.Api
                        .WithOAuthBearerToken(AppStore?.TechnicianBearerToken)
                        .AppendPathSegments("api", "enrollment", "kiosk", username)
                        .PostAsync(byteArrayContent)
                        .ReceiveJson<AppointmentCharges>();

                    if (charges != null) 
                        return charges;

                    retry = false;
                }
                catch (FlurlHttpException ex)
                {
                    AppNavigationService.ShowModal($"Error sending file:\n{ex.Message}", new List<ModalButtonTypes> { ModalButtonTypes.Retry });

                    attempts++;
                }
            }

            return null;
        }
    }
}
