/*
 * Non-default submittor for files with TOT "MAP", unless their DAI is "FLFDLECVZ"; its
 * dependencies arrive through an importing constructor. SubmitAsync refuses offline users,
 * pre-initializes the enrollment type and validates the file with its current Validation rules.
 * SubmitEftsFile then refreshes the token, requires a client abbreviation, and posts the bytes as
 * octet content to the channeling API. The ImportResults JSON reply is read whatever the HTTP
 * status. Every failure, including a token failure, becomes a SubmissionResult carrying a message.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Threading.Tasks;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Integration.Common.Extensions;
using CyvaTro.Integration.Common.HttpContent;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Models;

namespace CyvaTro.Presentation.Services.Submissions;

public class SubmittorChanneling : IEftsFileSubmittor
{
    private readonly ICurrentUser _currentUser;
    private readonly IEventWriter _eventWriter;
    private readonly ICursor _cursor;
    private readonly IWebsiteInfoDataAccess _websiteInfoDataAccess;
    private readonly UrlSettings _urlSettings;
    private readonly IEnrollmentModeFactory _enrollmentModeFactory;

    [ImportingConstructor]
    public SubmittorChanneling(ICurrentUser currentUser, IEventWriter eventWriter, ICursor cursor, IWebsiteInfoDataAccess websiteInfoDataAccess, UrlSettings schedulingSettings, IEnrollmentModeFactory enrollmentModeFactory)
    {
        _currentUser = currentUser;
        _eventWriter = eventWriter;
        _cursor = cursor;
        _websiteInfoDataAccess = websiteInfoDataAccess;
        _urlSettings = schedulingSettings;
        _enrollmentModeFactory = enrollmentModeFactory;
    }

    public override bool IsDefault => false;

    public override string Name => "Channeling";

    public override async Task<bool> IsSubmittor(EftsFile efts)
    {
        await Task.CompletedTask;
        // The DAI check comes first, so a MAP file with DAI "FLFDLECVZ" is left unclaimed here.
        // SubmittorScheduling lists that DAI among those it accepts.
        if (efts.GetField<DAI>() == "FLFDLECVZ")
        {
            return false;
        }

        return efts.GetField<TOT>() switch
        {
            "MAP" => true,
            _ => false
        };
    }

    private string[] CheckForErrors(EftsFile efts)
    {
        efts.Fingerprints.UpdateAgency();
        // Unlike the admin and scheduling submittors, this method keeps whatever efts.Validation
        // is already set and does not swap in the enrollment mode's TotValidation.
        return efts.Validation.GetErrors(efts);
    }

    public override async Task<SubmissionResult> SubmitAsync(EftsFile efts)
    {
        if (_currentUser.IsOffline)
        {
            return new SubmissionResult("The user is currently offline and cannot upload files");
        }

        try
        {
            _cursor.Wait();
            var enrollmentMode = _enrollmentModeFactory.GetEnrollmentMode(efts);
            // When the factory returns no mode, or the mode has no EnrollmentType,
            // pre-initialization is skipped and validation still runs. Otherwise its changes are
            // made before validation sees the file.
            enrollmentMode?.EnrollmentType?.PreInitialize(efts, false);
            var errors = CheckForErrors(efts);

            if (errors.Length > 0) return new SubmissionResult(errors);

            // The token refresh happens inside SubmitEftsFile, within this try, so a token failure
            // is caught by the general catch and returned as "Invalid User Access Token" instead
            // of being thrown.
            var importResults = await SubmitEftsFile(efts);
            // A reply that deserializes to null becomes a fixed failure message.
            if (importResults == null)
                return new SubmissionResult("Failure to submit to channeling server");

            // A status that IsSuccessCode rejects is only logged. The result is still built from
            // importResults.Errors.
            if (!importResults.StatusCode.IsSuccessCode())
                _eventWriter.Write(importResults.Message, $"api/efts Transmit {efts.Transaction.TCN}", EventLogEntryType.Information);

            return new SubmissionResult(importResults.Errors);
        }
        catch (FlurlParsingException ex)
        {
            const string result = "Response could not be parsed as JSON";
            _eventWriter.Write(ex, $"Exception During Submission: {ex.Message}", EventLogEntryType.Error);
            return new SubmissionResult(result);
        }
        catch (FlurlHttpException ex)
        {
            _eventWriter.Write(ex, $"Exception During Submission", EventLogEntryType.Error);
            return new SubmissionResult(ex.Message);
        }
        catch (Exception ex)
        {
            _eventWriter.Write(ex, $"Unhandled Exception during Submission", EventLogEntryType.Error);
            return new SubmissionResult(ex.Message);
        }
        finally
        {
            _cursor.Arrow();
        }
    }

    private async Task<ImportResults> SubmitEftsFile(EftsFile efts)
    {
        try
        {
            await _currentUser.UpdateTokenAsync();
        }
        catch (Exception ex)
        {
            _eventWriter.Write(ex, "Invalid User Access Token", EventLogEntryType.Error);
            throw new InvalidOperationException("Invalid User Access Token");
        }

        // A missing settings object or abbreviation returns one error without contacting the
        // server, and that error reaches the caller through SubmissionResult.
        if (_urlSettings?.ClientAbbreviation == null)
        {
            return new ImportResults { Errors = new[] { "Please set a client abbreviation in scheduling settings before attempting to submit" } };
        }

        var octetContent = new OctetContent(efts.Serialize());

        // AllowAnyHttpStatus makes error replies be read as ImportResults instead of throwing.
        // With abbreviation "ABC" the path ends in api/v1/efts/ABC.
        return await _websiteInfoDataAccess.ChannelingApi.AllowAnyHttpStatus()
            .AppendPathSegments("api", "v1", "efts", _urlSettings.ClientAbbreviation)
            .WithOAuthBearerToken(_currentUser.TokenResponse.AuthToken)
            .PostAsync(octetContent)
            .ReceiveJson<ImportResults>();
    }
}
