/*
 * Non-default submittor that claims files by DAI or TOT and posts them to the APIM EFTS endpoint.
 * IsSubmittor first rejects files whose ApplicantId is set but is not a GUID. It then accepts
 * listed DAI values, and otherwise listed TOT values. SubmitAsync refuses offline users, refreshes
 * the token and throws if that fails, then validates against the enrollment mode's TOT rules.
 * Finally it uploads the serialized file with the current user name stamped into a demographics
 * field and returns the reply's errors.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Integration.Common.Extensions;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Models;

namespace CyvaTro.Presentation.Services.Submissions;

public class SubmittorScheduling : IEftsFileSubmittor
{
    [Import]
    public IWebsiteInfoDataAccess WebsiteInfo { get; set; }

    [Import]
    public UrlSettings UrlSettings { get; set; }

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

    public override bool IsDefault { get { return false; } }

    public override string Name { get { return "Scheduling"; } }

    public override async Task<bool> IsSubmittor(EftsFile efts)
    {
        await Task.CompletedTask;
        // A file whose ApplicantId is non-empty but not a GUID, such as "A123", is never claimed
        // here. An empty ApplicantId or a GUID lets the DAI and TOT checks run.
        if (IsAdminIntegration(efts))
            return false;

        // The DAI is checked before the TOT, so a listed DAI such as "WAWSP0000" is claimed
        // whatever its TOT is, even "MAP", which SubmittorChanneling also claims.
        switch (efts.Transaction.DAI)
        {
            case "OMNITRAK":
            case "WAWSP0000":
            case "CA0349400":
            case "WVIAFIS0Z":
            case "FLFDLECVZ":
                return true;

            default:
                {
                    switch (efts.Transaction.TOT)
                    {
                        case "ARCHIVE":
                        case "DOCE":
                        case "EDO":
                        case "FAUF":
                        case "PRINT":
                            return true;

                        case "NFUF":
                            return efts.Transaction.DAI != "OMNITRAK";

                        default:
                            return false;
                    }
                }
        }
    }

    /// <summary>
    /// Field ApplicantId is read at indexes 0, 0, and Guid.TryParse decides the result, so any GUID
    /// text counts as a normal applicant.
    /// </summary>
    private static bool IsAdminIntegration(EftsFile efts)
    {
        if (string.IsNullOrEmpty(efts["ApplicantId", 0, 0]))
            return false;
        return Guid.TryParse(efts["ApplicantId", 0, 0], out _) == false;
    }

    private string[] CheckForErrors(EftsFile efts)
    {
        efts.Fingerprints.UpdateAgency();
        EnrollmentMode enrollmentMode = EnrollmentModeFactory.GetEnrollmentMode(efts);
        // The file's Validation is replaced by the TOT rules of its enrollment mode before errors
        // are collected, so later code on this file sees those rules too.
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
            // This runs outside the main try, so a token failure is logged and then thrown to the
            // caller instead of being returned.
            await CurrentUser.UpdateTokenAsync();
        }
        catch (Exception ex)
        {
            EventWriter.Write(ex, "Invalid User Access Token", System.Diagnostics.EventLogEntryType.Error);
            throw new InvalidOperationException("Invalid User Access Token");
        }

        try
        {
            Cursor.Wait();
            var errors = CheckForErrors(efts);

            if (errors.Length > 0) return new SubmissionResult(errors);

            var importResults = await SubmitEftsFile(efts);
            // Only 202 Accepted skips the log, so any other status, including the allowed 400,
            // writes Message at Information level. The result is always built from Errors.
            if (importResults.StatusCode != System.Net.HttpStatusCode.Accepted)
                EventWriter.Write(importResults.Message, $"api/efts Transmit {efts.Transaction.TCN}", System.Diagnostics.EventLogEntryType.Information);

            return new SubmissionResult(importResults.Errors);
        }
        catch (FlurlParsingException ex)
        {
            const string result = "Response could not be parsed as JSON";
            EventWriter.Write(ex, $"Exception During Submission: {ex.Message}", EventLogEntryType.Error);
            return new SubmissionResult(result);
        }
        catch (FlurlHttpException ex)
        {
            EventWriter.Write(ex, "Exception During Submission", EventLogEntryType.Error);
            return new SubmissionResult(ex.Message);
        }
        catch (Exception ex)
        {
            EventWriter.Write(ex, $"Unhandled Exception during Submission", EventLogEntryType.Error);
            return new SubmissionResult(ex.Message);
        }
        finally { Cursor.Arrow(); }
    }

    private async Task<ImportResults> SubmitEftsFile(EftsFile efts)
    {
        // Field 811 of the demographics record is overwritten with the current user name on the
        // caller's file before serialization, so the upload includes it.
        efts[CyvaTro.Efts.Enums.RecordType.Demographics, 811, 0, 0] = CurrentUser.UserName;

        var content = new ByteArrayContent(efts.Serialize());
        // A 400 reply is read as ImportResults. Any other non-2xx status throws
        // FlurlHttpException, which SubmitAsync catches, and the POST goes to the ApimEfts base
        // address with no extra path.
        return await WebsiteInfo.ApimEfts.AllowHttpStatus(System.Net.HttpStatusCode.BadRequest)
            .PostAsync(content)
            .ReceiveJson<ImportResults>();
    }
}
