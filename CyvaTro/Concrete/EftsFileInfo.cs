/*
 * Holds the one open EFTS file together with its enrollment mode, capture profile and flags, as a
 * shared instance. New and OpenAsync each close the previous file first, build an EftsFile, choose
 * its mode (given as an argument, or matched by the mode factory) and let the mode's enrollment
 * type pre-initialize it. New also initializes the file and gives it a TCN and file name. Save
 * writes the serialized file through the encryption factory under its TCN. The Duplicate methods
 * reopen a serialized copy under a new TCN.
 */
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Persistence.Abstract;

namespace CyvaTro.Concrete;

/// <summary>
/// The EFTS file of the open enrollment, shared by its pages, commands and services; kept in the EFTS folder under its TCN.
/// </summary>
[Export(typeof(IEftsFileInfo))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class EftsFileInfo : IEftsFileInfo
{
    private readonly IEncryptionFactory _encryptionFactory;
    private readonly IFileLocations _fileLocations;
    private readonly IEnrollmentModeFactory _enrollmentModeFactory;

    [ImportingConstructor]
    public EftsFileInfo(IEncryptionFactory encryptionFactory, IFileLocations fileLocations, IEnrollmentModeFactory enrollmentModeFactory)
    {
        _encryptionFactory = encryptionFactory;
        _fileLocations = fileLocations;
        _enrollmentModeFactory = enrollmentModeFactory;
    }

    public EftsFile EftsFile { get; private set; }

    public bool IsNewFile { get; set; }

    public bool IsReadOnly { get; set; }

    public bool IsServerFile { get; set; }

    public EnrollmentMode EnrollmentMode { get; set; }

    public CaptureProfile? CaptureProfile { get; set; }

    /// <summary>
    /// With no mode or no profiles, this falls back to the enum's default value.
    /// </summary>
    public CaptureProfile CaptureProfileDefault => EnrollmentMode?.CaptureProfiles?.FirstOrDefault() ?? default;

    public async Task New(EnrollmentMode enrollmentMode)
    {
        Close();
        EnrollmentMode = enrollmentMode;

        // The transaction's rule set first, then its records, so that they get the rule set's defaults.
        EftsFile eftsFile = new() { Validation = enrollmentMode.TotValidation };
        eftsFile.Close();
        eftsFile.Transactions.AddRecord();
        eftsFile.Demographics.AddRecord();

        EftsFile = eftsFile;
        IsNewFile = true;
        // PreInitialize is passed true here for a new file and false in OpenAsync. It always runs
        // before Initialize.
        enrollmentMode.EnrollmentType.PreInitialize(eftsFile, true);
        await enrollmentMode.EnrollmentType.Initialize(eftsFile);
        // The TCN is generated after Initialize, so the generator sees the initialized records.
        // The Save below is keyed by this TCN.
        InitializeTcn();

        if (enrollmentMode.EnrollmentType.SaveOnStart)
        {
            Save();
        }
    }

    public async Task OpenAsync(string fileName)
    {
        // The file name is set only after the inner OpenAsync, because that call replaces
        // EftsFile.
        await OpenAsync(await _encryptionFactory.ReadAsync(fileName));
        EftsFile.FileName = fileName;
    }

    public Task OpenAsync(byte[] eftsData)
    {
        Close();
        EftsFile eftsFile = new(eftsData);
        EnrollmentMode = _enrollmentModeFactory.GetEnrollmentMode(eftsFile);

        // A file that no exported mode accepts still opens, but it gets no rule set and no
        // pre-initialization. Clean and InitializeTcn need a mode.
        if (EnrollmentMode != null)
        {
            eftsFile.Validation = EnrollmentMode.TotValidation;
            EnrollmentMode.EnrollmentType.PreInitialize(eftsFile, false);
        }

        EftsFile = eftsFile;
        return Task.CompletedTask;
    }

    public void Clean() => EnrollmentMode.LocalCleaner.Clean(EftsFile);

    public void Save()
    {
        Directory.CreateDirectory(_fileLocations.EftsFileDirectory);
        byte[] eftsData = EftsFile.Serialize();
        // Off the calling (UI) thread, so that waiting for the write cannot block its own continuation.
        Task.Run(() => _encryptionFactory.SaveAsync(EftsFile.Transaction.TCN, eftsData)).GetAwaiter().GetResult();
        // GetResult blocks and rethrows any failure, so the dirty flag is cleared only after a
        // finished write.
        EftsFile.IsDirty = false;
    }

    public void Close()
    {
        // With nothing open, Close returns at once, so New and OpenAsync can call it without
        // checking first.
        if (EftsFile == null)
        {
            return;
        }

        // The enrollment type receives this object while EftsFile is still set. EnrollmentMode
        // itself is not cleared here.
        EnrollmentMode?.EnrollmentType?.Close(this);
        EftsFile.Close();
        EftsFile = null;
        CaptureProfile = null;
        IsNewFile = IsReadOnly = IsServerFile = false;
    }

    /// <summary>
    /// When no mode is open, a default generator is used.
    /// </summary>
    public void SetFileName() =>
        (EnrollmentMode?.FileNameGenerator ?? new Efts.Services.FileNameGenerator())
            .GenerateFileName(EftsFile, _encryptionFactory.FileExtension, _fileLocations.EftsFileDirectory);

    public void InitializeTcn()
    {
        EftsFile.Transaction.TCN = EnrollmentMode.TcnGenerator.Generate(EftsFile);
        SetFileName();
    }

    public void Duplicate() => Reopen(EftsFile.Serialize());

    public void DuplicateWithoutFingerprints() => Reopen(EftsFile.SerializeWithoutFingerprints());

    // The copy is a new enrollment of the same mode, under a new TCN.
    private void Reopen(byte[] eftsData)
    {
        // Validation is read from the old file before the property is replaced, so the copy keeps
        // the same rule set and mode.
        EftsFile = new EftsFile(eftsData) { Validation = EftsFile.Validation };
        IsNewFile = true;
        IsReadOnly = IsServerFile = false;
        InitializeTcn();
    }

    public void Dispose() => Close();
}
