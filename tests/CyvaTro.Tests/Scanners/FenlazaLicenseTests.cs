/*
 * Drives the Fenlaza licence initialisation step through MEF, using fakes and Flurl's HttpTest,
 * which answers HTTP calls in process. Each test composes the service with a temporary licence
 * directory, a fake enrollment base address and a station location, runs ExecuteAsync, and then
 * checks the calls made, the files written and the flags the step reports.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using CyvaTro.Abstract;
using CyvaTro.Libraries.Fenlaza.Services;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Tests.UI;
using Flurl.Http.Testing;
using Xunit;

namespace CyvaTro.Tests.Scanners;

public class FenlazaLicenseTests : IDisposable
{
    /// <summary>
    /// Created per test instance and deleted, with everything in it, on Dispose.
    /// </summary>
    private readonly string _licenseDirectory = Directory.CreateTempSubdirectory("fenlaza").FullName;

    public void Dispose() => Directory.Delete(_licenseDirectory, true);

    private (IInitialization License, Fake<IMessageBox> MessageBox, Fake<IEventWriter> Events) Compose(string? location)
    {
        // The licence type is internal, so it is found by name and added to the catalog beside the
        // service.
        var segmentorLicense = typeof(FenlazaLicenseService).Assembly.GetType("CyvaTro.Libraries.Fenlaza.Licensing.SegmentorLicense")!;
        var container = new CompositionContainer(new TypeCatalog(typeof(FenlazaLicenseService), segmentorLicense));
        var messageBox = Fake<IMessageBox>.Create();
        var events = Fake<IEventWriter>.Create();
        var batch = new CompositionBatch();
        batch.AddExportedValue(Fake<IFileLocations>.Create(("LicenseDirectory", _licenseDirectory)).Object);
        batch.AddExportedValue(Fake<IWebsiteInfoDataAccess>.Create(("ApimEnrollment", "https://apim.test/enrollment")).Object);
        batch.AddExportedValue(messageBox.Object);
        batch.AddExportedValue(events.Object);
        batch.AddExportedValue(new AdministrationSettings { Location = location! });
        container.Compose(batch);
        // Single asserts that the catalog yields exactly one IInitialization export.
        return (container.GetExportedValues<IInitialization>().Single(), messageBox.Fake, events.Fake);
    }

    [Fact]
    public async Task RefusedDownload_LeavesNoLicence()
    {
        using var http = new HttpTest();
        http.RespondWith("Station not allowed", 403);
        var (license, messageBox, events) = Compose("ST01");

        Assert.True(license.CanExecute);
        await license.ExecuteAsync();

        // The single request goes to the enrollment base address, then License, the station
        // location and fenlaza.
        http.ShouldHaveCalled("https://apim.test/enrollment/License/ST01/fenlaza/*").WithVerb(HttpMethod.Get).Times(1);
        Assert.False(license.OperationSuccessful);
        // A refused download leaves the step runnable so it can be tried again; the refusal is
        // logged once as an event, not shown in an error box.
        Assert.True(license.CanExecute);
        Assert.Empty(Directory.GetFiles(_licenseDirectory));
        Assert.Equal(1, events.Calls["Write"]);
        Assert.False(messageBox.Calls.ContainsKey("ShowError"));
    }

    [Fact]
    public async Task NoLocation_AsksForItAndDownloadsNothing()
    {
        using var http = new HttpTest();
        var (license, messageBox, _) = Compose(null);

        await license.ExecuteAsync();

        http.ShouldNotHaveMadeACall();
        Assert.Equal(1, messageBox.Calls["ShowError"]);
        Assert.False(license.OperationSuccessful);
    }

    [Fact]
    public async Task GrantedDownload_IsWrittenAsTheSegmentationLicence()
    {
        using var http = new HttpTest();
        http.RespondWith("licence-bytes");
        var (license, _, _) = Compose("ST01");

        await license.ExecuteAsync();

        Assert.True(license.OperationSuccessful);
        // After success the step no longer offers to run, and the response body is saved as
        // Segmentation.lic in the licence directory.
        Assert.False(license.CanExecute);
        Assert.Equal("licence-bytes", File.ReadAllText(Path.Combine(_licenseDirectory, "Segmentation.lic")));
    }
}
