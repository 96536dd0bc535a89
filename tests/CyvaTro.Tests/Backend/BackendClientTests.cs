/*
 * Integration tests that drive the presentation-layer data-access clients against the shared
 * BackendHarness fixture. Most tests seed data with Seed or a direct HTTP post, then compose a
 * container with the online parts plus the named implementation types. They log in, call the
 * client, and check its return value, the request bodies read back through Sent, or files written
 * under the harness folder.
 */
using System.Net;
using System.Text.Json;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Channeling;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;
using CyvaTro.Presentation.Abstract.DataAccess.Channeling;
using CyvaTro.Presentation.Infrastructure;
using CyvaTro.Presentation.Services.TCN;
using Flurl;
using Flurl.Http;
using Xunit;

namespace CyvaTro.Tests.Backend;

/// <summary>
/// xUnit hands every test in this collection the same BackendHarness instance.
/// </summary>
[Collection(nameof(BackendHarness))]
public class BackendClientTests(BackendHarness backend)
{
    /// <summary>
    /// Namespace prefix joined with class names to list the implementation types to compose.
    /// </summary>
    private const string Admin = "CyvaTro.Presentation.DataAccess.Admin.";

    /// <summary>
    /// Reads a JSON property by case-insensitive name as text: a number such as 2 gives "2", and a
    /// string gives its unquoted value. A missing property makes First throw, which fails the test.
    /// </summary>
    private static string P(JsonElement element, string name) =>
        element.EnumerateObject().First(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)).Value.ToString();

    [Fact]
    public async Task LogIn_GivesATokenAndRefusesAWrongPasswordOrADisabledLogin()
    {
        using var container = backend.Compose(false, BackendHarness.Online);
        var user = await BackendHarness.LogIn(container);
        Assert.False(string.IsNullOrEmpty(user.TokenResponse.AuthToken));

        var authorization = container.GetExportedValue<IAuthorizationDataAccess>();
        // The client turns the refusal into an ApplicationException, and the test checks its
        // message.
        var wrong = await Assert.ThrowsAsync<ApplicationException>(() => authorization.GetToken(backend.Address, BackendHarness.User, "wrong"));
        Assert.Contains("invalid", wrong.Message);

        await backend.Seed("users", "disabled", new { password = "pw", enrollmentLogin = false });
        var forbidden = await Assert.ThrowsAsync<ApplicationException>(() => authorization.GetToken(backend.Address, "disabled", "pw"));
        Assert.Contains("not enabled", forbidden.Message);

        // The REST class is created directly, outside the container, and must report the bearer
        // token type.
        var rest = await new CyvaTro.Presentation.DataAccess.Admin.AuthorizationRestDataAccess().GetToken(backend.Address, BackendHarness.User, BackendHarness.Password);
        Assert.Equal("bearer", rest.TokenType);
    }

    [Fact]
    public async Task StationBootstrap_ReportsTheVersionAndTakesTheStationSettings()
    {
        await backend.Seed("stationSettings", BackendHarness.Location, new { ori = "ORI012345", showLocationQRCode = false, aesEntropy = "abc" });
        using var container = backend.Compose(false, [.. BackendHarness.Online, Admin + "StationInfoDataAccess", "CyvaTro.Concrete.StationInfoStore",
            "CyvaTro.Presentation.Abstract.PasswordSecurity", "CyvaTro.Models.PdfSettings"]);
        await BackendHarness.LogIn(container);
        var station = container.GetExportedValue<IStationInfoDataAccess>();

        await station.SendVersionInfoAsync();
        await station.GetStationSettingsAsync();
        await station.GetApiKeyAsync();

        var sent = await backend.Sent("stations");
        // Values are compared as text through P, so stationType passes whether it was sent as a
        // JSON number or as a string.
        Assert.Contains(sent, x => P(x, "stationType") == "1" && P(x, "location") == BackendHarness.Location);
        Assert.Equal("ORI012345", container.GetExportedValue<AdministrationSettings>().ORI);
        Assert.Equal("ORI012345", container.GetExportedValue<IStationInfoStore>().Settings.ORI);
        // AesEntropy is static, so the value seeded here stays set for later tests in the same
        // process.
        Assert.Equal("abc", CyvaTro.Presentation.Abstract.PasswordSecurity.AesEntropy);
    }

    [Fact]
    public async Task ChargesPricesAndPrintCards_AreSentAndPricesReadBack()
    {
        // Prices are keyed by item and location joined with a colon.
        await backend.Seed("prices", "PRINTCARD:" + BackendHarness.Location, 12.5m);
        using var container = backend.Compose(false, [.. BackendHarness.Online, Admin + "ChargeApplicantDataAccess", Admin + "ChargeClientDataAccess",
            Admin + "ClientPriceDataAccess", Admin + "PrintCardDataAccess"]);
        await BackendHarness.LogIn(container);

        await container.GetExportedValue<IChargeApplicantDataAccess>().SendCharge("TCN-CHARGE", "LIVESCAN", 2);
        await container.GetExportedValue<IChargeClientDataAccess>().SendCharge("JOHN", "DOE", "INK", 1, 7, "TCN-CLIENT");
        await container.GetExportedValue<IPrintCardDataAccess>().SendAsync("JOHN", "DOE", "A1", 7, 3, true);
        var prices = container.GetExportedValue<IClientPriceDataAccess>();

        Assert.Equal(12.5m, await prices.GetClientPriceAsync("PRINTCARD"));
        // An item without a price reads back as zero rather than failing.
        Assert.Equal(0m, await prices.GetClientPriceAsync("UNKNOWN"));
        Assert.Contains(await backend.Sent("charges"), x => P(x, "tcn") == "TCN-CHARGE" && P(x, "quantity") == "2");
        Assert.Contains(await backend.Sent("clientCharges"), x => P(x, "tcn") == "TCN-CLIENT" && P(x, "stationId") == BackendHarness.Location);
        Assert.Contains(await backend.Sent("printCards"), x => P(x, "quantity") == "3");
    }

    [Fact]
    public async Task DownloadEfts_ReturnsTheFileTheBackendKeeps()
    {
        var efts = BackendHarness.Efts("PS0120260101000001");
        // The file is posted straight to the backend, bypassing the client, so Download is checked
        // against exactly these bytes.
        await backend.Address.AppendPathSegments("api", "efts").PostAsync(new ByteArrayContent(efts));
        using var container = backend.Compose(false, [.. BackendHarness.Online, Admin + "DownloadEftsDataAccess"]);
        await BackendHarness.LogIn(container);
        var download = container.GetExportedValue<IEftsFileDownloadDataAccess>();

        Assert.Equal(efts, await download.Download("PS0120260101000001"));
        // An unknown TCN gives null.
        Assert.Null(await download.Download("PS0199999999999999"));
    }

    [Fact]
    public async Task ApostilleList_IsWrittenToTheTablesAsXml()
    {
        await backend.Seed("apostille", "hague", new Dictionary<string, bool> { ["France"] = true, ["Canada"] = false });
        using var container = backend.Compose(false, [.. BackendHarness.Online, Admin + "ApostilleListRetrieval"]);
        await BackendHarness.LogIn(container);

        await container.GetExportedValue<CyvaTro.Presentation.Abstract.DataAccess.Admin.IListRetrieval>().UpdateListAsync();

        // The list is checked from the file written to the Tables folder, not from the client's
        // return value.
        var list = File.ReadAllText(Path.Combine(backend.Folder, "Tables", "Apostille.xml")).DeserializeFromXml<Dictionary<string, bool>>();
        Assert.True(list["France"]);
        Assert.False(list["Canada"]);
    }

    [Fact]
    public async Task ApplicantLookup_FindsByKeyAndPages()
    {
        await backend.Seed("applicants", "SMITH123456789", new { applicantId = "A2", lastName = "SMITH", firstName = "ANN" });
        using var container = backend.Compose(false, [.. BackendHarness.Online, Admin + "TransactionDataAccess", Admin + "SubmissionRetrievalDataAccess"]);
        await BackendHarness.LogIn(container);

        // The spaces around the name do not stop this from matching the key seeded as name
        // followed by number.
        var applicant = await container.GetExportedValue<ITransactionDataAccess>().GetTransaction(" SMITH ", "123456789");
        // The key is seeded percent-escaped to match how the slash in the name is expected to
        // arrive.
        await backend.Seed("applicants", Uri.EscapeDataString("SMITH/JONES123456789"), new { applicantId = "A3" });
        var slashed = await container.GetExportedValue<ITransactionDataAccess>().GetTransaction("SMITH/JONES", "123456789");
        // Requests page 1, searched by a lastName prefix.
        var page = await container.GetExportedValue<ISubmissionRetrievalDataAccess>().GetSubmissions(1, "lastName", "SMI");

        Assert.Equal("A2", applicant.ApplicantId);
        Assert.Equal("A3", slashed?.ApplicantId);
        Assert.Contains(page.Items, x => x.LastName == "SMITH");
    }

    [Fact]
    public async Task Channeling_PagesStatusesAndRefusesASyncBeforeReadyToView()
    {
        var efts = new CyvaTro.Efts.EftsFile(BackendHarness.Efts("PS0120260101000002"));
        (efts.Transaction.TCR, efts.Transaction.ORI, efts.Transaction.DAI) = ("PS0120250101000001", "ORI012345", "DAI012345");
        // Demographics field 9, row 0, column 0 is set here and read back below as the
        // submission's OCA.
        efts[CyvaTro.Efts.Enums.RecordType.Demographics, 9, 0, 0] = "CASE42";
        var upload = await (backend.Address + "/channeling").AppendPathSegments("api", "v1", "efts", "CLIENT")
            .PostAsync(new ByteArrayContent(efts.Serialize())).ReceiveJson<JsonElement>();
        // The upload reply carries the new enrollment id as text in message.
        var enrollmentId = Guid.Parse(upload.GetProperty("message").GetString());
        using var container = backend.Compose(false, [.. BackendHarness.Online, "CyvaTro.Presentation.DataAccess.Channeling.EnrollmentDataAccess"]);
        await BackendHarness.LogIn(container);
        var channeling = container.GetExportedValue<IEnrollmentDataAccess>();

        var page = await channeling.GetEnrollments(new EnrollmentPagination { Count = 50, Search = "PS0120260101000002" });
        var statuses = await channeling.GetEnrollmentStatusesAsync(["PS0120260101000002"]);

        Assert.Equal(enrollmentId, Assert.Single(page.Entities).EnrollmentId);
        Assert.Equal(EnrollmentStatus.Enrolled, statuses["PS0120260101000002"]);
        var submission = Assert.Single(await channeling.GetSubmissionsAsync(enrollmentId));
        Assert.Equal(("PS0120260101000002", "FAUF", "PS0120250101000001", "ORI012345", "DAI012345", "CASE42"),
            (submission.TCN, submission.TOT, submission.TCR, submission.ORI, submission.DAI, submission.OCA));
        // A freshly uploaded enrollment is Enrolled, not Ready To View, so UpdateCOP returns this
        // refusal text.
        Assert.Equal("Enrollment not in Ready To View state", await channeling.UpdateCOP(enrollmentId));
    }

    [Fact]
    public async Task ValidationFiles_DownloadOnlyWhatChanged()
    {
        // Stores the server copy of tables.txt through the stub endpoint.
        await (backend.Address).AppendPathSegments("stub", "validationFiles", "FAUF", "tables.txt").PutAsync(new ByteArrayContent("one"u8.ToArray()));
        using var container = backend.Compose(false, [.. BackendHarness.Online, "CyvaTro.Presentation.Services.ValidationFileService"]);
        var service = container.GetExportedValue<IValidationFileService>();
        var path = Path.Combine(backend.Folder, "Validation Files", "FAUF", "tables.txt");

        await service.SyncFilesAsync("FAUF");
        Assert.Equal("one", File.ReadAllText(path));
        // After the local edit, the second sync restores the server content, so a file that
        // differs from the server copy is downloaded again.
        File.WriteAllText(path, "changed here");
        await service.SyncFilesAsync("FAUF");

        Assert.Equal("one", File.ReadAllText(path));
    }

    [Fact]
    public async Task SchedulingEntityList_IsReadFromTheEnrollmentApi()
    {
        await backend.Seed("lists", "State", new Dictionary<string, string> { ["CA"] = "California", ["NV"] = "Nevada" });
        // No LogIn call precedes this list request.
        using var container = backend.Compose(false, [.. BackendHarness.Online, "CyvaTro.UI.Services.SchedulingEntityService"]);

        var list = await container.GetExportedValue<CyvaTro.UI.Abstract.ISchedulingEntityService>().GetListAsync("State");

        Assert.Equal("Nevada", list["NV"]);
        Assert.Equal(2, list.Count);
    }

    [Fact]
    public void Tcn_IsPsLocationAndTimestamp()
    {
        // Expects PS0123 followed by exactly 14 digits.
        Assert.Matches(@"^PS0123\d{14}$", new TcnGenerator(BackendHarness.Location).Generate(null));
    }
}
