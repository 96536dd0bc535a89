/*
 * Builds the application's folder paths from two static names: a main directory name and an
 * optional secondary one. When set, the secondary name replaces the main name under ProgramData
 * and replaces the Enrollment subfolder under Program Files. Several getters create their folder
 * on access, while the EFTS, enrollment and theme paths are only composed. Files for a given name
 * are located by probing a fixed list of extensions, and temporary names are derived under the
 * system temp folder. The class is exported as a single shared part.
 */
using CyvaTro.Abstract;
using System;
using System.ComponentModel.Composition;
using System.IO;

namespace CyvaTro.Persistence.Concrete
{
    /// <summary>
    /// The <see cref="IFileLocations"/> implementation for file names based on TCN
    /// </summary>
    [Export(typeof(IFileLocations)), PartCreationPolicy(CreationPolicy.Shared)]
    public class FileLocations : IFileLocations
    {
        private static string _directory = "CyvaTro";
        private static string _secondaryDirectory;

        public FileLocations() { }

        /// <summary>
        /// The fields are static, so this constructor changes the paths seen by every instance,
        /// including the shared export.
        /// </summary>
        public FileLocations(string directory, string secondaryDirectory = null)
        {
            _directory = directory;
            _secondaryDirectory = secondaryDirectory;
        }


        public string ValidationDirectory => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Validation Files");

        public string ProgramFiles => Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

        public static string ProgramData => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        public string EnrollmentDirectory => Path.Combine(ProgramFiles, _directory, _secondaryDirectory ?? "Enrollment");

        public string ApplicationDirectory
        {
            get
            {
                var directory = Path.Combine(ProgramData, _secondaryDirectory ?? _directory);
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);
                return directory;
            }
        }

        private string GetApplicationDirectory(string folder, bool shouldCreate = true)
        {
            var directory = Path.Combine(ApplicationDirectory, folder);
            // With shouldCreate false, the path is returned without creating it, as for the EFTS
            // folder.
            if (!Directory.Exists(directory) & shouldCreate)
                Directory.CreateDirectory(directory);
            return directory;
        }

        public string EftsFileDirectory => GetApplicationDirectory("EFTS", false);

        public string DatabaseDirectory => GetApplicationDirectory("Database");

        public string TablesDirectory => GetApplicationDirectory("Tables");

        public string SettingsDirectory => GetApplicationDirectory("Settings");

        public string SignatureDirectory => GetApplicationDirectory("Signatures");

        public string LicenseDirectory => GetApplicationDirectory("Licenses");

        public string MitreDirectory => GetApplicationDirectory("Mitre");

        public string CalibrationDirectory => GetApplicationDirectory("Calibration");

        public string TemporaryDirectory
        {
            get
            {
                var temporary = Path.Combine(Path.GetTempPath(), _directory);
                if (!Directory.Exists(temporary))
                    Directory.CreateDirectory(temporary);
                return temporary;
            }
        }

        public void RemoveEftsDirectory()
        {
            if(!Directory.Exists(EftsFileDirectory))
            {
                return;
            }
            // Files that cannot be deleted are skipped. The directory delete is not recursive, so
            // it fails silently while any file or subfolder remains.
            foreach(var file in Directory.GetFiles(EftsFileDirectory))
            {
                try
                {
                    File.Delete(file);
                }
                catch { }
            }
            try
            {
                Directory.Delete(EftsFileDirectory);
            }
            catch { }
        }

        public void ClearTemporaryDirectory()
        {
            // Only IOException is skipped. Other failures, such as access being denied, propagate
            // and stop the loop.
            foreach (var file in Directory.GetFiles(TemporaryDirectory))
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException)
                {
                    continue;
                }
            }
        }

        public string GetLocalPathName(Guid enrollmentId) => GetLocalPathName(enrollmentId.ToString());

        /// <summary>
        /// Probes the EFTS folder for the name under four extensions in order: NoEncryption's,
        /// "efts", "nist", then "enc". The first existing file wins; otherwise the result is null.
        /// ChangeExtension replaces any dot suffix in the name, so "12.3" is probed as "12.efts",
        /// not "12.3.efts".
        /// </summary>
        public string GetLocalPathName(string tcn)
        {
            if (string.IsNullOrEmpty(tcn)) return null;

            string file = Path.Combine(EftsFileDirectory, tcn);
            file = Path.ChangeExtension(file, NoEncryption.FileExtension);
            if (File.Exists(file))
            {
                return file;
            }

            file = Path.ChangeExtension(file, "efts");
            if (File.Exists(file))
            {
                return file;
            }

            file = Path.ChangeExtension(file, "nist");
            if (File.Exists(file))
            {
                return file;
            }

            file = Path.ChangeExtension(file, FileEncryption.FileExtension);
            if (File.Exists(file))
            {
                return file;
            }

            return null;
        }

        public string GetLocalPathNameAlways(string tcn)
        {
            var pathName = GetLocalPathName(tcn);
            if (string.IsNullOrEmpty(pathName))
            {
                // The fallback names a file that may not exist, using the NoEncryption extension.
                pathName = Path.Combine(EftsFileDirectory, tcn);
                pathName = Path.ChangeExtension(pathName, NoEncryption.FileExtension);
            }
            return pathName;
        }

        public string GetTemporaryFileName(string tcn)
        {
            // Only composes the name, and no file is created. Any dot suffix in the name is
            // replaced by "enc".
            var fileName = Path.ChangeExtension(tcn, FileEncryption.FileExtension);
            return Path.Combine(TemporaryDirectory, fileName);
        }

        public string GetTemporaryFileName(Guid id)
        {
            var fileName = Path.ChangeExtension(id.ToString(), FileEncryption.FileExtension);
            return Path.Combine(TemporaryDirectory, fileName);
        }

        public string GetTemporaryPdfName()
        {
            var fileName = Path.ChangeExtension(Guid.NewGuid().ToString(), "pdf");
            return Path.Combine(TemporaryDirectory, fileName);
        }

        public string GetValidationPath(string enrollmentType)
        {
            // Uses the main name even when a secondary one is set, unlike ApplicationDirectory,
            // and creates the folder.
            var directory = Path.Combine(ProgramData, _directory, "Validation Files", enrollmentType);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// Composed only; unlike ApplicationDirectory, this folder is not created here.
        /// </summary>
        public string ThemeDirectory => Path.Combine(ProgramData, _secondaryDirectory ?? _directory, "Theme");

        public string CustomTheme => Path.Combine(ThemeDirectory, "Custom.xaml");

        public void Delete(string tcn)
        {
            var pathName = GetLocalPathName(tcn);
            // A null from GetLocalPathName makes File.Exists false, so nothing happens. A failed
            // delete is ignored.
            if (!File.Exists(pathName))
                return;
            try
            {
                File.Delete(pathName);
            }
            catch
            {
            }
        }
    }
}
