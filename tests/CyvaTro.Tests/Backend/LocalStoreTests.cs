/*
 * Stores and lists enrollments and EFTS files through parts that the shared backend harness
 * composes, and checks both the files on disk and what the services report. The enrollment test
 * saves two records through the repository, then uses the list, ready-to-transmit and delete
 * services in that order, so each later assertion depends on the earlier writes. The EFTS test
 * first checks the plain save and read through the encryption factory. Only after that does it
 * switch encryption on in the settings.
 */
using CyvaTro.Database.Abstract;
using CyvaTro.Database.Concrete;
using CyvaTro.Database.Entities;
using CyvaTro.Database.Enums;
using CyvaTro.Persistence.Abstract;
using CyvaTro.Persistence.Concrete;
using Xunit;

namespace CyvaTro.Tests.Backend;

/// <summary>
/// Tests in this xUnit collection share one BackendHarness instance and do not run in parallel with
/// each other, so they share its folder.
/// </summary>
[Collection(nameof(BackendHarness))]
public class LocalStoreTests(BackendHarness backend)
{
    private const string Services = "CyvaTro.Database.Services.";

    [Fact]
    public async Task Enrollments_AreSavedListedAndDeletedInTheSqliteFile()
    {
        // The container is built from the listed full type names; the Services prefix only
        // shortens the service names.
        using var container = backend.Compose(false, "CyvaTro.Database.Concrete.EnrollmentDatabase", "CyvaTro.Database.Concrete.EnrollmentRepository",
            Services + "ListEnrollmentService", Services + "ReadyToTransmitService", Services + "DeleteEnrollmentService",
            "CyvaTro.Presentation.Infrastructure.EventLogWriter");
        var repository = container.GetExportedValue<IEnrollmentRepository>();
        var ready = new Enrollment { TCN = "PS0120260101000010", LastName = "BROWN" };
        var sent = new Enrollment { TCN = "PS0120260101000011", LastName = "ADAMS", EnrollmentStatus = EnrollmentStatus.Transmitted };
        // Only the second record is marked Transmitted, so the ready-to-transmit list is expected
        // to hold just the first while the full list holds both.
        repository.Update(ready);
        repository.Update(sent);
        await repository.SaveAsync();

        var readyToTransmit = container.GetExportedValue<IReadyToTransmitService>();

        Assert.True(File.Exists(Path.Combine(backend.Folder, "Database", "cyvatro.db")));
        Assert.Equal(["PS0120260101000010"], (await readyToTransmit.ListAsync()).Select(x => x.TCN));
        Assert.Contains((await container.GetExportedValue<IListEnrollmentService>().ListAsync()), x => x.TCN == "PS0120260101000011");

        await container.GetExportedValue<IDeleteEnrollmentService>().DeleteAsync(ready.EnrollmentId);
        // After the ready record is deleted by its id, nothing is left ready to transmit.
        Assert.Empty(await readyToTransmit.ListAsync());
    }

    [Fact]
    public async Task EftsFiles_AreKeptPlainWhenEncryptionIsOffAndTcnsLeavingTheFolderAreRefused()
    {
        using var container = backend.Compose(false, "CyvaTro.Persistence.Concrete.EncryptionFactory", "CyvaTro.Persistence.Concrete.FileEncryption",
            "CyvaTro.Persistence.Concrete.NoEncryption", "CyvaTro.Presentation.Infrastructure.EventLogWriter");
        var factory = container.GetExportedValue<IEncryptionFactory>();
        var data = BackendHarness.Efts("PS0120260101000020");

        await factory.SaveAsync("PS0120260101000020", data);
        // This TCN climbs out of the EFTS folder; the asserts below expect no file to appear
        // outside it and the TCN to fail validation.
        await factory.SaveAsync("../outside", data);

        var path = Path.Combine(backend.Folder, "EFTS", "PS0120260101000020.eft");
        Assert.Equal("eft", factory.FileExtension);
        Assert.Equal(data, await factory.ReadAsync(path));
        Assert.False(File.Exists(Path.Combine(backend.Folder, "outside.eft")));
        Assert.False(factory.ValidateTCN("../outside"));

        // The extension is read again after the setting changes, so the factory is expected to
        // follow the setting rather than fix it at composition.
        container.GetExportedValue<CyvaTro.Models.AdministrationSettings>().EncryptEfts = true;
        Assert.Equal(FileEncryption.FileExtension, factory.FileExtension);
    }
}
