/*
 * Checks the pre-enrollment lookups against HTTP responses queued by Flurl's HttpTest.
 * PreEnrollmentDataImporter sends scheduling barcodes to the enrollment APIM route, and other
 * barcodes and name-and-birth-date lookups to the API with a refreshed bearer token. It refuses
 * offline users and failed token refreshes before any request and turns error responses into
 * DataAccessException. The internal ImportPreEnrollmentService fetches kiosk appointments by
 * station. Base addresses and user state come from Fake<T> proxies.
 */
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Exceptions;
using CyvaTro.Models;
using CyvaTro.PreEnrollment.Abstract;
using CyvaTro.PreEnrollment.Services;
using CyvaTro.Presentation.Abstract.DataAccess;
using Flurl.Http.Testing;
using Xunit;

namespace CyvaTro.Tests.UI;

public class PreEnrollmentTests
{
    private const string Api = "http://127.0.0.1:5100";
    private const string Apim = "http://127.0.0.1:5200/enrollment";

    private static IWebsiteInfoDataAccess Website() =>
        Fake<IWebsiteInfoDataAccess>.Create(("Api", Api), ("ApimEnrollment", Apim)).Object;

    /// <summary>
    /// UpdateTokenAsync is not in Values, so by default it returns a completed Task and the token
    /// stays tok.
    /// </summary>
    private static (ICurrentUser User, Fake<ICurrentUser> Fake) User(bool offline = false) =>
        Fake<ICurrentUser>.Create(("IsOffline", offline), ("TokenResponse", new TokenResponse { AuthToken = "tok" }));

    private static PreEnrollmentDataImporter Importer(ICurrentUser user) =>
        new(Website(), user, Fake<IEventWriter>.Create().Object);

    [Fact]
    public async Task Import_SchedulingBarcode_ReadsPreEnrollmentFromEnrollmentApi_WithoutToken()
    {
        // HttpTest intercepts Flurl calls made while it is in scope and answers them in the order
        // the responses were queued.
        using var http = new HttpTest();
        http.RespondWith("{\"TOT\":\"SCHEDULING\"}");
        var (user, fake) = User();

        var data = await Importer(user).GetDataFromServer("SC12345");

        Assert.Equal("SCHEDULING", (string?)data["TOT"]);
        http.ShouldHaveCalled($"{Apim}/PreEnrollment/SC12345").WithVerb(HttpMethod.Get);
        // Calls only holds names that were invoked, so a missing key means SC12345 caused no token
        // refresh.
        Assert.False(fake.Calls.ContainsKey("UpdateTokenAsync"));
    }

    [Fact]
    public async Task Import_AdminBarcodeAndNameLookup_UseBearerTokenOnApi()
    {
        using var http = new HttpTest();
        http.RespondWith("{}").RespondWith("{}");
        var (user, fake) = User();
        var importer = Importer(user);

        await importer.GetDataFromServer("AB777");
        await importer.GetDataFromServer("DOE", "19800101");

        http.ShouldHaveCalled($"{Api}/api/barcodePreEnrollment/AB777").WithOAuthBearerToken("tok");
        http.ShouldHaveCalled($"{Api}/api/barcodePreEnrollment/DOE/19800101").WithOAuthBearerToken("tok");
        // One refresh per request: AB777 and the DOE lookup count one each.
        Assert.Equal(2, fake.Calls["UpdateTokenAsync"]);
    }

    [Fact]
    public async Task Import_RefusesOfflineAndBadToken()
    {
        using var http = new HttpTest();
        await Assert.ThrowsAsync<InvalidOperationException>(() => Importer(User(offline: true).User).GetDataFromServer("AB1"));

        var (user, fake) = User();
        // OnCall returns a faulted Task for the refresh and null otherwise, so IsOffline and the
        // token still come from Values.
        fake.OnCall = name => name == "UpdateTokenAsync" ? Task.FromException(new Exception("expired")) : null;
        var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => Importer(user).GetDataFromServer("DOE", "19800101"));
        Assert.Equal("Invalid User Access Token", ex.Message);
        // Both refusals happen before any request is sent.
        http.ShouldNotHaveMadeACall();
    }

    [Fact]
    public async Task Import_ServerErrors_BecomeDataAccessExceptions()
    {
        using var http = new HttpTest();
        http.RespondWith("{\"title\":\"Bad\",\"detail\":\"No pre-enrollment for this code\"}", 404)
            .RespondWith("denied", 401);

        // The first request gets the queued 404 and the second the 401, matching SC1 and SC2.
        var notFound = await Assert.ThrowsAsync<DataAccessException>(() => Importer(User().User).GetDataFromServer("SC1"));
        var unauthorized = await Assert.ThrowsAsync<DataAccessException>(() => Importer(User().User).GetDataFromServer("SC2"));

        // A problem-details body gives its detail as the message, while the plain 401 body leaves
        // a message that names the status.
        Assert.Equal("No pre-enrollment for this code", notFound.Message);
        Assert.Contains("401", unauthorized.Message);
    }

    [Fact]
    public async Task FetchAppointment_CallsKioskRouteWithStation_AndTcrOnlyWhenGiven()
    {
        SettingsBase<AdministrationSettings>.SettingsFolder = Path.Combine(Path.GetTempPath(), "cyvatro-ui-tests");
        using var http = new HttpTest();
        const string appointmentJson = "{\"AppointmentId\":\"SC9\",\"ClientId\":\"00000000-0000-0000-0000-000000000001\",\"LocationId\":\"00000000-0000-0000-0000-000000000002\",\"FirstName\":\"JOHN\",\"MiddleName\":null,\"LastName\":\"DOE\",\"Email\":null,\"Phone\":null,\"AppointmentTypeId\":\"A1\",\"FingerprintCapture\":\"Live\",\"Fingerprint\":{}}";
        http.RespondWith(appointmentJson).RespondWith(appointmentJson).RespondWith("Appointment expired", 400);
        // The service type is internal, so it is found by name and built with settings whose
        // Location ST01 becomes the last route segment.
        var service = (IImportPreEnrollmentService)Activator.CreateInstance(
            typeof(IImportPreEnrollmentService).Assembly.GetType("CyvaTro.PreEnrollment.Services.ImportPreEnrollmentService")!,
            new AdministrationSettings { Location = "ST01" }, Website())!;

        var appointment = await service.GetAsync("SC9", "0101");
        await service.GetAsync("SC9", "0101", "T55");
        // The third queued response is the 400, and its plain body becomes the exception message.
        var error = await Assert.ThrowsAsync<DataAccessException>(() => service.GetAsync("SC9", "0202"));

        Assert.Equal("SC9", appointment.AppointmentId);
        http.ShouldHaveCalled($"{Apim}/kiosk/SC9/0101/ST01").WithoutQueryParam("tcr");
        http.ShouldHaveCalled($"{Apim}/kiosk/SC9/0101/ST01?tcr=T55");
        Assert.Equal("Appointment expired", error.Message);
    }
}
