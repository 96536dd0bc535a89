/*
 * Runs the kiosk submission path end to end against the shared test backend. A SubmissionService
 * built over an AppStore, an ApiService and an ApiPortalService sends two EFTS files, and the
 * backend's records are read back to see where each one went.
 */
using CyvaTro.Abstract;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Efts;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.Stores;
using CyvaTro.Models;
using CyvaTro.PreEnrollment.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Tests.Backend;
using Flurl;
using Flurl.Http;
using Xunit;

namespace CyvaTro.Tests.Kiosk;

[Collection(nameof(BackendHarness))]
public class KioskSubmissionTests(BackendHarness backend)
{
    [Fact]
    public async Task Transmit_SendsAnAppointmentToThePortal_AndAPreEnrolmentToTheApi_WithNoErrors()
    {
        using var container = backend.Compose(false, [.. BackendHarness.Online, "CyvaTro.PreEnrollment.Services.SchedulingSubmitService", "CyvaTro.PreEnrollment.Services.PreEnrollDataStore"]);
        var websiteInfo = container.GetExportedValue<IWebsiteInfoDataAccess>();
        var store = new AppStore { TechnicianUsername = BackendHarness.User, PreEnrollmentDataSummary = new PreEnrollmentDataSummary() };
        var portal = new ApiPortalService(container.GetExportedValue<AdministrationSettings>(), container.GetExportedValue<ISchedulingSubmitService>(), store, null!, websiteInfo);
        var submission = new SubmissionService(store, new ApiService { WebsiteInfo = websiteInfo, AppStore = store }, portal);

        // IsTestCode does not recognise this code, so the submission lands in the backend's
        // kioskSubmissions list, stamped with the technician from the store.
        store.RegistrationCode = "sc1234";
        Assert.Empty(await submission.SubmitEFTS(new EftsFile(BackendHarness.Efts("PS0123KIOSK1"))));
        var sent = Assert.Single(await backend.Sent("kioskSubmissions"));
        Assert.Equal(BackendHarness.User, sent.GetProperty("Technician").GetString());

        // PS-ROLL is a recognised test code; the test then fetches the EFTS stored under its
        // identifier and checks that the demographic name survived the round trip.
        store.RegistrationCode = "PS-ROLL";
        Assert.Empty(await submission.SubmitEFTS(new EftsFile(BackendHarness.Efts("PS0123KIOSK2"))));
        Assert.Equal("DOE,JOHN", new EftsFile(await backend.Address.AppendPathSegments("api", "efts", "PS0123KIOSK2").GetBytesAsync()).Demographic.Name.ToString());
    }
}
