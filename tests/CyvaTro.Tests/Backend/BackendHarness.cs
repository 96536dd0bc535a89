extern alias stub;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Net;
using System.Text.Json;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts;
using CyvaTro.Enums;
using CyvaTro.Models;
using CyvaTro.Persistence.Concrete;
using Flurl;
using Flurl.Http;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CyvaTro.Tests.Backend;

/// <summary>
/// The backend stand-in on a free 127.0.0.1 port, a temporary folder, and the program's parts joined over them by MEF.
/// </summary>
public sealed class BackendHarness : IAsyncLifetime
{
    public const string User = "technician", Password = "secret", Location = "0123";

    private WebApplication _app;

    public string Address { get; private set; }

    public string Folder { get; } = Directory.CreateTempSubdirectory("cyvatro-backend-").FullName;

    public async Task InitializeAsync()
    {
        SettingsBase<UrlSettings>.SettingsFolder = Path.Combine(Folder, "Settings");
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        builder.Configuration["Stub:Users"] = $"{User}:{Password}";
        _app = builder.Build();
        new stub::CyvaTro.Backend.Stub.BackendStub(new stub::CyvaTro.Backend.Stub.Store(), _app.Configuration).Map(_app);
        await _app.StartAsync();
        Address = _app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
    }

    public async Task DisposeAsync()
    {
        await _app.StopAsync();
        await _app.DisposeAsync();
        Directory.Delete(Folder, true);
    }

    public Task Seed(string collection, string key, object body) => Address.AppendPathSegments("stub", collection, key).PutJsonAsync(body);

    public async Task<JsonElement[]> Sent(string collection) =>
        (await Address.AppendPathSegments("stub", collection).GetJsonAsync<Dictionary<string, JsonElement>>()).Values.ToArray();

    /// <summary>
    /// The parts named (types of the CyvaTro library, public or not) composed with the settings pointing at the stand-in.
    /// </summary>
    public CompositionContainer Compose(bool encryptEfts, params string[] typeNames) => Compose(Folder, encryptEfts, typeNames);

    public CompositionContainer Compose(string folder, bool encryptEfts, params string[] typeNames)
    {
        var assembly = typeof(UrlSettings).Assembly;
        var catalog = new TypeCatalog(typeNames.Select(name => assembly.GetType(name, true)));
        var container = new CompositionContainer(catalog, CompositionOptions.DisableSilentRejection);
        var urls = new UrlSettings { Api = Address, Apim = Address, ChannelingApi = Address + "/channeling", Appointment = Address + "/appointment" };
        var batch = new CompositionBatch();
        batch.AddExportedValue(urls);
        batch.AddExportedValue(new AdministrationSettings { Location = Location, EncryptEfts = encryptEfts });
        batch.AddExportedValue<IFileLocations>(new TestFileLocations(folder));
        batch.AddExportedValue<IMessageBox>(new TestMessageBox());
        container.Compose(batch);
        return container;
    }

    public static readonly string[] Online =
    [
        "CyvaTro.Presentation.DataAccess.WebsiteInfoDataAccess", "CyvaTro.Presentation.DataAccess.Admin.AuthorizationDataAccess",
        "CyvaTro.Concrete.CurrentUser", "CyvaTro.Presentation.Infrastructure.EventLogWriter"
    ];

    /// <summary>
    /// The current user logged in against the stand-in.
    /// </summary>
    public static async Task<ICurrentUser> LogIn(CompositionContainer container)
    {
        var user = container.GetExportedValue<ICurrentUser>();
        user.UserName = User;
        user.Password = new NetworkCredential("", Password).SecurePassword;
        user.UserRole = UserRole.User;
        await user.UpdateTokenAsync();
        return user;
    }

    public static byte[] Efts(string tcn, string lastName = "DOE")
    {
        var efts = new EftsFile();
        efts.Transaction.VER = "0502";
        efts.Transaction.TOT = "FAUF";
        efts.Transaction.TCN = tcn;
        efts[CyvaTro.Efts.Enums.RecordType.Demographics, 18, 0, 0] = lastName + ",JOHN";
        return efts.Serialize();
    }
}

[CollectionDefinition(nameof(BackendHarness))]
public class BackendCollection : ICollectionFixture<BackendHarness>;

internal class TestMessageBox : IMessageBox
{
    public List<string> Errors { get; } = [];
    public void ShowSuccess(string text, string heading) { }
    public void ShowWarning(string text, string heading) { }
    public void ShowError(string text, string heading) => Errors.Add(text);
    public bool AskQuestion(string text, string heading) => false;
}

/// <summary>
/// The program's folders under a temporary folder; the EFTS naming rules are FileLocations' own.
/// </summary>
internal class TestFileLocations(string root) : IFileLocations
{
    private string Sub(string name) => Directory.CreateDirectory(Path.Combine(root, name)).FullName;
    public string ValidationDirectory => Sub("Validation Files");
    public string ProgramFiles => root;
    public string EftsFileDirectory => Sub("EFTS");
    public string TablesDirectory => Sub("Tables");
    public string SettingsDirectory => Sub("Settings");
    public string DatabaseDirectory => Sub("Database");
    public string SignatureDirectory => Sub("Signatures");
    public string ApplicationDirectory => root;
    public string EnrollmentDirectory => root;
    public string LicenseDirectory => Sub("Licenses");
    public string MitreDirectory => Sub("Mitre");
    public string CalibrationDirectory => Sub("Calibration");
    public string ThemeDirectory => Sub("Theme");
    public string CustomTheme => Path.Combine(ThemeDirectory, "Custom.xaml");
    public string TemporaryDirectory => Sub("Temp");
    public string GetTemporaryFileName(string tcn) => Path.Combine(TemporaryDirectory, tcn + ".enc");
    public string GetTemporaryFileName(Guid id) => GetTemporaryFileName(id.ToString());
    public string GetLocalPathName(string tcn) => new[] { "eft", "enc" }.Select(x => Path.Combine(EftsFileDirectory, tcn + "." + x)).FirstOrDefault(File.Exists);
    public string GetLocalPathName(Guid enrollmentId) => GetLocalPathName(enrollmentId.ToString());
    public void ClearTemporaryDirectory() { }
    public string GetLocalPathNameAlways(string tcn) => GetLocalPathName(tcn) ?? Path.Combine(EftsFileDirectory, tcn + ".eft");
    public string GetTemporaryPdfName() => Path.Combine(TemporaryDirectory, Guid.NewGuid() + ".pdf");
    public void Delete(string tcn) { if (GetLocalPathName(tcn) is { } path) File.Delete(path); }
    public string GetValidationPath(string enrollmentType) => Sub(Path.Combine("Validation Files", enrollmentType));
    public void RemoveEftsDirectory() => Directory.Delete(EftsFileDirectory, true);
}
