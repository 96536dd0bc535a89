/*
 * Tests drive an open enrollment (IEftsFileInfo) through the backend jobs that take it: saving it
 * locally, importing and syncing the EFTS folder, submitting it, exporting it, and filling it from
 * a driver's licence. Each test composes a container from BackendHarness using the type-name lists
 * below. With adds TestEnrollmentType exports to that container, and Open starts a new file of the
 * requested TOT with a fixed applicant name. Store tests then assert on what the list and find
 * services return.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Database.Abstract;
using CyvaTro.DriversLicense.AAMVA;
using CyvaTro.Efts;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.TransactionTypes;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;
using Flurl;
using Flurl.Http;
using Xunit;
using T2 = CyvaTro.Efts.Validation.RecordTypes.Type02;

namespace CyvaTro.Tests.Backend;

/// <summary>
/// The open enrollment (EftsFileInfo) through the jobs that take it: local store, import/sync, submit, export, driver's licence.
/// </summary>
[Collection(nameof(BackendHarness))]
public class EnrollmentJobTests(BackendHarness backend)
{
    /// <summary>
    /// Prefixes for the full type names of the submission and database services that the tests hand
    /// to backend.Compose.
    /// </summary>
    private const string Sub = "CyvaTro.Presentation.Services.Submissions.", Db = "CyvaTro.Database.Services.";

    /// <summary>
    /// Types an EftsFileInfo needs to create, open and save a file; Store adds the database
    /// services on top of these.
    /// </summary>
    private static readonly string[] Enrollment =
    [
        "CyvaTro.Concrete.EftsFileInfo", "CyvaTro.Concrete.EnrollmentModeFactory", "CyvaTro.Persistence.Concrete.EncryptionFactory",
        "CyvaTro.Persistence.Concrete.FileEncryption", "CyvaTro.Persistence.Concrete.NoEncryption", "CyvaTro.Presentation.Infrastructure.EventLogWriter"
    ];

    private static readonly string[] Store =
    [
        "CyvaTro.Database.Concrete.EnrollmentDatabase", Db + "UpdateDatabaseService", Db + "EnrollmentFindFactory", Db + "DefaultEnrollmentFinder",
        Db + "EftsImportService", Db + "SyncDatabaseService", Db + "ListEnrollmentService", "CyvaTro.Presentation.Services.VerifyEftsFactory"
    ];

    // The least rule set, less its finger count: a file with no fingerprints can be sent.
    private static Validation Lenient() => new Minimal { CountFingers = false };

    /// <summary>
    /// Each pair becomes one TestEnrollmentType export, so that Open can pick it by TOT. The same
    /// container is returned so the call can wrap backend.Compose inside a using.
    /// </summary>
    private static CompositionContainer With(CompositionContainer container, params (string Tot, Func<Validation> Validation)[] types)
    {
        foreach (var (tot, validation) in types)
            container.ComposeExportedValue<EnrollmentType>(new TestEnrollmentType(tot, validation));
        return container;
    }

    /// <summary>
    /// First throws if no EnrollmentType with this TOT was added through With. The new file uses
    /// that type's first mode, and its name is set to JANE ROE so that later find and list results
    /// can be matched.
    /// </summary>
    private static async Task<IEftsFileInfo> Open(CompositionContainer container, string tot)
    {
        var info = container.GetExportedValue<IEftsFileInfo>();
        // EnrollmentModes builds a fresh Mode on each read, so the mode used here is not the
        // instance held by the type.
        await info.New(container.GetExportedValues<EnrollmentType>().First(x => x.TOT == tot).EnrollmentModes.First());
        info.EftsFile.Validation.SetName(new Name { First = "JANE", Last = "ROE" });
        return info;
    }

    [Fact]
    public async Task AnEnrollment_IsSavedUnderItsTcnRecordedOnceFoundByTcnAndReopened()
    {
        // Store and Enrollment together let Save, the database update, the list, the finder and
        // reopening all run against backend.Folder.
        using var container = With(backend.Compose(false, [.. Enrollment, .. Store]), ("FAUF", () => new FAUF()));
        var info = await Open(container, "FAUF");
        var efts = info.EftsFile;
        var tcn = efts.Transaction.TCN;
        Assert.Equal(("FAUF", TestEnrollmentType.Ori, "EBTS 10.0"), (efts.Transaction.TOT, efts.Transaction.ORI,
            efts.GetColumn<CyvaTro.Efts.Validation.RecordTypes.Type01.DOM.VER>()));

        info.Save();
        var update = container.GetExportedValue<IUpdateDatabaseService>();
        // The update runs twice on the same file, and the Single on the list below expects only
        // one record for the TCN.
        await update.UpdateDatabaseAsync(info);
        await update.UpdateDatabaseAsync(info);
        // After the file is marked as a server file and renamed, the finder is still expected to
        // return ROE and JANE, so this third update does not overwrite the stored name.
        info.IsServerFile = true;
        efts.Validation.SetName(new Name { First = "SERVER", Last = "COPY" });
        await update.UpdateDatabaseAsync(info);

        Assert.Equal(Path.Combine(backend.Folder, "EFTS", tcn + ".eft"), efts.FileName);
        Assert.Single(await container.GetExportedValue<IListEnrollmentService>().ListAsync(), x => x.TCN == tcn);
        var found = await container.GetExportedValue<IEnrollmentFindFactory>().GetEnrollmentAsync(efts);
        Assert.Equal(("ROE", "JANE", "FAUF"), (found!.LastName, found.FirstName, found.TOT));

        // Close clears EftsFile. Reopening from the saved path brings back the TCN and mode, with
        // IsNewFile false.
        info.Close();
        Assert.Null(info.EftsFile);
        await info.OpenAsync(Path.Combine(backend.Folder, "EFTS", tcn + ".eft"));
        Assert.Equal((tcn, "FAUF", false), (info.EftsFile.Transaction.TCN, info.EnrollmentMode.TOT, info.IsNewFile));
        // Duplicate gives the open file a fresh TCN from the mode's generator and marks it as new
        // again.
        info.Duplicate();
        Assert.NotEqual(tcn, info.EftsFile.Transaction.TCN);
        Assert.True(info.IsNewFile);
    }

    [Fact]
    public async Task FirstRunSync_ImportsTheEftsFolderOnlyIntoAnEmptyStoreOfFewFiles()
    {
        // Writes `files` EFTS files named PS0123<name><i>.eft, with last names DOE0, DOE1 and so
        // on, into a folder of their own. It returns a container rooted there, so each case starts
        // with an empty store.
        async Task<CompositionContainer> Folder(string name, int files)
        {
            var root = Path.Combine(backend.Folder, name);
            Directory.CreateDirectory(Path.Combine(root, "EFTS"));
            for (int i = 0; i < files; i++)
                await File.WriteAllBytesAsync(Path.Combine(root, "EFTS", $"PS0123{name}{i}.eft"), BackendHarness.Efts($"PS0123{name}{i}", "DOE" + i));
            return backend.Compose(root, false, [.. Enrollment, .. Store]);
        }

        using var few = await Folder("few", 2);
        var sync = few.GetExportedValue<ISyncDatabaseService>();
        // The first sync into an empty store of two files returns true and records both. A second
        // sync returns null, and a later import reports no file as new.
        Assert.True(await sync.SyncDatabaseAsync());
        Assert.Equal(["DOE0", "DOE1"], (await few.GetExportedValue<IListEnrollmentService>().ListAsync()).Select(x => x.LastName).Order());
        Assert.Null(await sync.SyncDatabaseAsync());
        Assert.All(await few.GetExportedValue<IEftsImportService>().ImportAsync(), x => Assert.False(x.New));

        using var many = await Folder("many", 11);
        // With eleven files in the folder the first sync returns false instead of importing.
        Assert.False(await many.GetExportedValue<ISyncDatabaseService>().SyncDatabaseAsync());
    }

    [Fact]
    public async Task Import_OfTwoFilesWithOneTcn_KeepsOneEnrollment()
    {
        var root = Path.Combine(backend.Folder, "twice");
        Directory.CreateDirectory(Path.Combine(root, "EFTS"));
        // Both copies are written with the same TCN, PS0123TWICE, under different file names. Two
        // imports must still leave one enrollment.
        foreach (var copy in new[] { "A", "B" })
            await File.WriteAllBytesAsync(Path.Combine(root, "EFTS", $"PS0123TWICE{copy}.eft"), BackendHarness.Efts("PS0123TWICE", "DOE"));
        using var container = backend.Compose(root, false, [.. Enrollment, .. Store]);
        var import = container.GetExportedValue<IEftsImportService>();

        await import.ImportAsync();
        await import.ImportAsync();

        Assert.Single(await container.GetExportedValue<IListEnrollmentService>().ListAsync());
    }

    [Fact]
    public async Task Submit_GoesToTheSubmittorOfItsTransactionAndTheBackendKeepsTheFile()
    {
        // Each TOT gets the Lenient rule set, so only routing and the backend decide the result,
        // not local validation of fingerprints.
        using var container = With(backend.Compose(false, [.. BackendHarness.Online.Union(Enrollment),
            Sub + "SubmittorFactory", Sub + "SubmittorAdmin", Sub + "SubmittorChanneling", Sub + "SubmittorScheduling"]),
            ("FAUF", Lenient), ("ABCD", Lenient), ("MAP", Lenient));
        // A no-op cursor lets the submittors call Wait and Arrow with no window present.
        container.ComposeExportedValue<ICursor>(new TestCursor());
        await BackendHarness.LogIn(container);
        var factory = container.GetExportedValue<ISubmittorFactory>();

        // The submittor is chosen before `change` runs, so routing follows the unchanged file. A
        // null Errors array counts as no errors.
        async Task<(string Name, string[] Errors, string Tcn)> Submit(string tot, Action<EftsFile>? change = null)
        {
            var efts = (await Open(container, tot)).EftsFile;
            var submittor = await factory.GetSubmittor(efts);
            change?.Invoke(efts);
            return (submittor.Name, (await submittor.SubmitAsync(efts)).Errors ?? [], efts.Transaction.TCN);
        }

        var scheduling = await Submit("FAUF");
        var admin = await Submit("ABCD");
        // MAP before ClientAbbreviation is set yields a single error that mentions the client
        // abbreviation; the same TOT succeeds once it is "TST".
        var noClient = await Submit("MAP");
        container.GetExportedValue<UrlSettings>().ClientAbbreviation = "TST";
        var channeling = await Submit("MAP");
        // An empty TCN under the Lenient rule set is rejected locally with the "Required" message
        // and never reaches the backend.
        var invalid = await Submit("FAUF", efts => efts.Transaction.TCN = "");
        // a rule set that lets a file without a TCN through, so that the backend refuses it (400 with errors)
        var refused = await Submit("MAP", efts => (efts.Transaction.TCN, efts.Validation.GetField<CyvaTro.Efts.Validation.RecordTypes.Type01.TCN>().Occurrences) = ("", new(0, 1)));

        Assert.Equal(("Scheduling", "CyvaTro", "Channeling"), (scheduling.Name, admin.Name, channeling.Name));
        Assert.Empty(scheduling.Errors.Concat(admin.Errors).Concat(channeling.Errors));
        // The backend keeps the file: fetching api/efts/<tcn> and parsing it gives back the same
        // TCN, for both the Scheduling and the admin submittor.
        foreach (var tcn in new[] { scheduling.Tcn, admin.Tcn })
            Assert.Equal(tcn, new EftsFile(await backend.Address.AppendPathSegments("api", "efts", tcn).GetBytesAsync()).Transaction.TCN);
        // The channeling submission is recorded by the backend with the TCN as referenceId and the
        // abbreviation set above as client.
        Assert.Contains(await backend.Sent("channelingEnrollments"), x => x.GetProperty("referenceId").GetString() == channeling.Tcn
            && x.GetProperty("client").GetString() == "TST");
        Assert.Contains("client abbreviation", Assert.Single(noClient.Errors));
        Assert.Equal("Transaction Control Number Required.", Assert.Single(invalid.Errors));
        Assert.Equal("The EFTS file has no TCN (1.009)", Assert.Single(refused.Errors));
    }

    [Fact]
    public async Task Export_WritesTheFileWhereAsked()
    {
        // Only the exporter services are composed; export needs neither the store nor a login.
        using var container = backend.Compose(false, Sub + "ExporterFactory", Sub + "ExporterDefault",
            "CyvaTro.Concrete.EnrollmentModeFactory", "CyvaTro.Presentation.Infrastructure.EventLogWriter");
        var efts = new EftsFile(BackendHarness.Efts("PS0123EXPORT"));
        var path = Path.Combine(backend.Folder, "export.eft");

        await (await container.GetExportedValue<IExporterFactory>().GetExporter(efts)).ExportAsync(efts, path);

        Assert.Equal("PS0123EXPORT", new EftsFile(path).Transaction.TCN);
    }

    [Fact]
    public async Task DriversLicence_FillsTheApplicantsType2Fields()
    {
        // Only UpdateEftService is added to the enrollment types; it writes into the file that
        // Open made current.
        using var container = With(backend.Compose(false, [.. Enrollment, "CyvaTro.Presentation.Services.UpdateEftService"]), ("FAUF", () => new FAUF()));
        var efts = (await Open(container, "FAUF")).EftsFile;

        container.GetExportedValue<IUpdateEftService>().UpdateEftFile(new IdentificationCard
        {
            FirstName = "ANN", MiddleName = "B", LastName = "SMITH", Address = "1 MAIN ST\nSPRINGFIELD, IL 62701",
            DateOfBirth = new DateTime(1980, 1, 2), EyeColor = "BLU", Height = new Height { TotalInches = 70 },
            Sex = CyvaTro.DriversLicense.AAMVA.Enums.Sex.Female
        });

        // The expected values show the mapping. The name is LAST,FIRST MIDDLE, the birth date is
        // yyyyMMdd, and sex becomes F. Height 70 inches becomes "510", which is 5 feet then 10
        // inches. The eye code is copied as given.
        Assert.Equal(("SMITH,ANN B", "19800102", "F", "510", "BLU"),
            (efts.GetField<T2.NAM>(), efts.GetField<T2.DOB>(), efts.GetField<T2.SEX>(), efts.GetField<T2.HGT>(), efts.GetField<T2.EYE>()));
    }
}

/// <summary>
/// An ICursor that does nothing, so code that switches the wait cursor can run in tests.
/// </summary>
internal class TestCursor : ICursor
{
    public void Wait() { }
    public void Arrow() { }
}

/// <summary>
/// An enrollment type of one mode for the TOT and rule set given; TCNs numbered in turn in the program's TCN form.
/// </summary>
internal class TestEnrollmentType(string tot, Func<Validation> validation) : EnrollmentType
{
    /// <summary>
    /// Used for both ORI and DAI. The first test asserts it as the transaction's ORI.
    /// </summary>
    public const string Ori = "TX0000000";
    /// <summary>
    /// Shared by every TestEnrollmentType instance and raised with Interlocked, so TCNs stay
    /// distinct across tests running in parallel.
    /// </summary>
    private static int _tcn;

    public override string Text => tot;
    public override string ValidationFileName => tot;
    public override string TOT => tot;
    public override string ORI => Ori;
    public override string DAI => Ori;
    /// <summary>
    /// The factory is called on every read, so each read gets a new rule set object.
    /// </summary>
    public override Validation TotValidation => validation();
    public override IEnumerable<EnrollmentMode> EnrollmentModes => [new Mode(this)];
    public override NavigationItem[] NavigationItems => [];

    private class Mode(EnrollmentType type) : EnrollmentMode(type), ITcnGenerator
    {
        public override ITcnGenerator TcnGenerator => this;
        public override CaptureProfile[] CaptureProfiles { get; set; } = [CaptureProfile.Type14];
        /// <summary>
        /// Writes DAI into the transaction record, field DAI, when a mode starts a new file.
        /// </summary>
        public override void Initialize(EftsFile eftsFile) => eftsFile[RecordType.Transaction, "DAI", 0, 0] = DAI;
        /// <summary>
        /// "PS", then BackendHarness.Location, then the counter padded to 14 digits. For example,
        /// the seventh call ends in 00000000000007.
        /// </summary>
        public string Generate(EftsFile eftsFile) => $"PS{BackendHarness.Location}{Interlocked.Increment(ref _tcn):D14}";
    }
}
