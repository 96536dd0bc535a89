/*
 * Supplies the application's directory paths and derives per-enrollment file paths, keyed either
 * by a TCN string or by a Guid. It also offers temporary file and PDF names, clearing of the
 * temporary directory, deletion by TCN, validation paths per enrollment type and removal of the
 * EFTS directory.
 */
using System;

namespace CyvaTro.Abstract;

public interface IFileLocations
{
    string ValidationDirectory { get; }
    string ProgramFiles { get; }
    string EftsFileDirectory { get; }
    string TablesDirectory { get; }
    string SettingsDirectory { get; }
    string DatabaseDirectory { get; }
    string SignatureDirectory { get; }
    string ApplicationDirectory { get; }
    string EnrollmentDirectory { get; }
    string LicenseDirectory { get; }
    string MitreDirectory { get; }
    string CalibrationDirectory { get; }
    string ThemeDirectory { get; }
    string CustomTheme { get; }
    string TemporaryDirectory { get; }

    string GetTemporaryFileName(string tcn);
    string GetTemporaryFileName(Guid id);
    string GetLocalPathName(string tcn);
    string GetLocalPathName(Guid enrollmentId);
    void ClearTemporaryDirectory();
    string GetLocalPathNameAlways(string tcn);
    string GetTemporaryPdfName();

    void Delete(string tcn);

    string GetValidationPath(string enrollmentType);

    void RemoveEftsDirectory();
}
