/*
 * Checks scheduling submission and the appointment survey. SchedulingSubmitService refuses offline
 * users without a request. It builds a submit model that carries the appointment id, technician
 * and station, while the file bytes it sends leave out the appointment and contact fields.
 * AppointmentSurveyService reads survey reasons and posts a result through the enrollment APIM
 * address.
 */
using CyvaTro.Abstract;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Demographics.Scheduling.Validation.TransactionTypes;
using CyvaTro.Efts;
using CyvaTro.Efts.Validation.RecordTypes.Type01.Scheduling;
using CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling;
using CyvaTro.Models;
using CyvaTro.PreEnrollment.Services;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.UI.Services;
using Flurl.Http.Testing;
using Xunit;

namespace CyvaTro.Tests.UI;

public class SchedulingAndSurveyTests
{
    private const string Apim = "http://127.0.0.1:5200/enrollment";

    private static IWebsiteInfoDataAccess Website() => Fake<IWebsiteInfoDataAccess>.Create(("ApimEnrollment", Apim)).Object;

    private static SchedulingSubmitService SubmitService(bool offline = false, bool transmitOnly = false)
    {
        // The settings folder is pointed at a temp directory before AdministrationSettings is
        // created below.
        SettingsBase<AdministrationSettings>.SettingsFolder = Path.Combine(Path.GetTempPath(), "cyvatro-ui-tests");
        var user = Fake<ICurrentUser>.Create(("IsOffline", offline), ("UserName", "tech1")).Object;
        // Built without its constructor so that only IsTransmitOnly is set.
        var preEnrollment = (SchedulingPreEnrollment)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(SchedulingPreEnrollment));
        preEnrollment.IsTransmitOnly = transmitOnly;
        var store = Fake<IPreEnrollDataStore>.Create(("PreEnrollData", preEnrollment)).Object;
        return new SchedulingSubmitService(user, Website(), new AdministrationSettings { Location = "ST01" }, store);
    }

    [Fact]
    public async Task Submit_RefusesOffline_WithoutCallingTheServer()
    {
        using var http = new HttpTest();

        // HttpTest is active, so ShouldNotHaveMadeACall below shows the refusal comes before any
        // request.
        var errors = await SubmitService(offline: true).SubmitAsync(new EftsFile());

        Assert.Equal("The user is currently offline and cannot upload files", Assert.Single(errors));
        http.ShouldNotHaveMadeACall();
    }

    [Fact]
    public void SubmitModel_CarriesTheAppointment_AndSendsTheFileWithoutAppointmentAndContactFields()
    {
        var efts = new EftsFile { Validation = new NFUF() };
        efts.Close();
        efts.Transactions.AddRecord();
        efts.Demographics.AddRecord();
        efts.SetField<AppointmentId>("SC4242");
        efts.SetField<Email>("jane@example.com");
        efts.SetField<Phone>("9165551234");
        efts["NAM", 0, 0] = "DOE,JANE";

        // The model's appointment id comes from the file's field, while technician, station and
        // merge flag are passed straight through.
        var model = SubmitService().CreateSubmitModel(efts, "tech1", "ST01", isMerge: false);

        Assert.Equal(("SC4242", "tech1", "ST01", false), (model.AppointmentId, model.Technician, model.StationId, model.IsMerge));
        // The sent bytes are read as ASCII. The name must be present, while the appointment id,
        // email and phone must be absent.
        var sent = System.Text.Encoding.ASCII.GetString(model.EftsFile!);
        Assert.Contains("DOE,JANE", sent);
        Assert.DoesNotContain("SC4242", sent);
        Assert.DoesNotContain("jane@example.com", sent);
        Assert.DoesNotContain("9165551234", sent);
        Assert.Equal("jane@example.com", efts.GetFieldTable<Email>()!.Value); // the file itself keeps them (its typed GetField now reads the clone: Clone shares the Validation)
    }

    [Fact]
    public async Task Survey_ReadsReasonsAndPostsResult()
    {
        using var http = new HttpTest();
        // One reasons list is queued, and the survey POST gets HttpTest's default empty 200
        // response once the queue is used up.
        http.RespondWithJson(new[] { new AppointmentSurveyReason { Category = SurveyCategory.Software, Rating = 2, Reason = "Slow" } });
        var service = new AppointmentSurveyService(Website());

        var reasons = await service.GetAppointmentSurveyReasons();
        await service.SubmitAppointmentSurvey(new AppointmentSurvey { AppointmentId = "SC42" });

        Assert.Equal("Slow", Assert.Single(reasons).Reason);
        http.ShouldHaveCalled($"{Apim}/Appointment/SurveyReason/List").WithVerb(HttpMethod.Get);
        // The body must contain SC42, so the appointment id is serialised into the posted survey.
        http.ShouldHaveCalled($"{Apim}/Appointment/SurveyResult").WithVerb(HttpMethod.Post).WithRequestBody("*SC42*");
    }
}
