/*
 * Default submittor that posts an EFTS file to the website API. SubmitAsync refuses offline users
 * and refreshes the access token. It then validates the file against its enrollment mode's TOT
 * rules and POSTs the serialized bytes with a bearer token. A non-empty reply body is read as a
 * JSON array of error strings. Token failures are thrown to the caller, and upload and reply
 * failures are logged and returned as a SubmissionResult carrying the message. The wait cursor is
 * shown during validation and upload.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;

namespace CyvaTro.Presentation.Services.Submissions
{
    public class SubmittorAdmin : IEftsFileSubmittor
    {
        [Import]
        public IWebsiteInfoDataAccess WebsiteInfo { get; set; }

        [Import]
        public ICurrentUser CurrentUser { get; set; }

        [Import]
        public IEventWriter EventWriter { get; set; }

        [Import]
        public IEnrollmentModeFactory EnrollmentModeFactory { get; set; }

        [Import]
        public IFileLocations FileLocations { get; set; }

        [Import]
        public ICursor Cursor { get; set; }

        public override bool IsDefault { get { return true; } }

        public override string Name { get { return "CyvaTro"; } }

        public override bool CanSubmitOffline(string tot, string ori, string dai)
        {
            return false;
        }

        public override async Task<bool> IsSubmittor(EftsFile efts)
        {
            await Task.CompletedTask;
            return false;
        }

        protected virtual void RemoveExtraFields(EftsFile eftsFile)
        {
        }

        /// <summary>
        /// This step mutates the file: agency data on the fingerprints is updated, and
        /// efts.Validation is replaced by the enrollment mode's TotValidation, so the errors come
        /// from the TOT-specific rules.
        /// </summary>
        private string[] CheckForErrors(EftsFile efts)
        {       
            efts.Fingerprints.UpdateAgency();
            EnrollmentMode enrollmentMode = EnrollmentModeFactory.GetEnrollmentMode(efts);
            efts.Validation = enrollmentMode.TotValidation;            
            return efts.Validation.GetErrors(efts).ToArray();
        }

        public override async Task<SubmissionResult> SubmitAsync(EftsFile efts)
        {
            if (CurrentUser.IsOffline)
            {
                return new SubmissionResult("The user is currently offline and cannot upload files");
            }
            
            try
            {
                // The token refresh sits outside the main try, so its InvalidOperationException
                // reaches the caller instead of becoming a SubmissionResult.
                await CurrentUser.UpdateTokenAsync();
            }
            catch (Exception ex)
            {
                EventWriter.Write(ex, "Invalid User Access Token", System.Diagnostics.EventLogEntryType.Error);
                throw new InvalidOperationException("Invalid User Access Token");
            }

            try
            {
                // The cursor is set inside the try, so the finally block restores it on every
                // path, including the early return on validation errors.
                Cursor.Wait();
                var errors = CheckForErrors(efts);

                if (errors.Length > 0)
                    return new SubmissionResult(errors);

                // This step runs after validation, so the checks see every field. The base version
                // does nothing, and subclasses can override it to strip fields before
                // serialization.
                RemoveExtraFields(efts);

                // The POST goes to api/efts under WebsiteInfo.Api, uses the token just refreshed,
                // and sends the raw serialized file as its body.
                string result = await WebsiteInfo.Api
                    .WithOAuthBearerToken(CurrentUser.TokenResponse.AuthToken)
                    .AppendPathSegments("api", "efts")
                    .PostAsync(new ByteArrayContent(efts.Serialize()))
                    .ReceiveString();

                // An empty reply yields an argument-less SubmissionResult. Otherwise the reply is
                // logged, then deserialized, so a reply of ["Missing DOB"] gives a result holding
                // one error.
                if (!string.IsNullOrEmpty(result))
                {
                    EventWriter.Write(result, $"api/efts Transmit {efts.Transaction.TCN}", System.Diagnostics.EventLogEntryType.Information);
                    errors = JsonSerializer.Deserialize<string[]>(result, _deserializeOptions);

                    return new SubmissionResult(errors);
                }
                return new SubmissionResult();
            }
            catch (FlurlParsingException ex)
            {
                const string result = "Response could not be parsed as JSON";
                EventWriter.Write(ex, $"Exception During Submission: {ex.Message}", System.Diagnostics.EventLogEntryType.Error);
                return new SubmissionResult(result);
            }
            catch (FlurlHttpException ex)
            {
                EventWriter.Write(ex, $"Exception During Submission", System.Diagnostics.EventLogEntryType.Error);
                return new SubmissionResult(ex.Message);
            }
            catch (Exception ex)
            {
                EventWriter.Write(ex, $"Unhandled Exception during Submission", System.Diagnostics.EventLogEntryType.Error);
                return new SubmissionResult(ex.Message);
            }
            finally
            {
                Cursor.Arrow();
            }
        }

        /// <summary>
        /// The options are built once and reused. Property names are matched case-insensitively,
        /// comments are skipped and trailing commas are allowed in the reply.
        /// </summary>
        private static readonly JsonSerializerOptions _deserializeOptions = new()
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };
    }
}
