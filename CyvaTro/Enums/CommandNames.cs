/*
 * String identifiers for application commands, covering navigation and session control, login,
 * search, transaction, admin and channeling actions, and fingerprint, photo and signature capture.
 * Most values are readable title-case phrases, while the three login values come from nameof.
 * Every value in this class is distinct, so each can serve as a unique key.
 */
namespace CyvaTro.Enums
{
    public static class CommandNames
    {
        public const string MainWindow = "Main Window";

        public const string GoBack = "Go Back";

        public const string Logoff = "Logoff";

        public const string Offline = "Offline";

        public const string Online = "Online";

        public const string Shutdown = "Shutdown";

        /// <summary>
        /// nameof makes each value equal to its own identifier, for example PingFedLogin, so
        /// renaming the constant also changes the string.
        /// </summary>
        public const string PingFedLogin = nameof(PingFedLogin);

        public const string IdentityServerLogin = nameof(IdentityServerLogin);

        public const string ActiveDirectoryLogin = nameof(ActiveDirectoryLogin);

        public const string Refresh = "Refresh";

        public const string Restart = "Restart";

        public const string StartEnrollment = "Start Enrollment";

        /// <summary>
        /// Search Local is also the leading text of the SearchLocalRefresh and SearchLocalResubmit
        /// values, so a prefix or StartsWith match would hit all three; compare whole strings
        /// instead.
        /// </summary>
        public const string SearchLocal = "Search Local";        

        public const string TransmitAll = "Transmit All";

        public const string SearchServer = "Search Server";

        public const string SearchChanneling = "Search Channeling";

        public const string PrintServer = "Print Server";

        public const string Settings = "Settings";

        public const string ImportEfts = "Import EFTS";

        public const string ScanQRCode = "Scan QR Code";

        public const string LocationQRCode = "Location QR Code";

        /// <summary>
        /// The ViewEnrollment and EditEnrollment values say Transaction rather than Enrollment,
        /// matching the other transaction commands below them.
        /// </summary>
        public const string ViewEnrollment = "View Transaction";

        public const string EditEnrollment = "Edit Transaction";

        public const string PrintTransaction = "Print Transaction";

        public const string TransmitTransaction = "Transmit Transaction";

        public const string ExportTransaction = "Export Transaction";

        public const string SyncLocalFiles = "Sync Local Files";

        /// <summary>
        /// The admin commands share View, Print and Export with the transaction set and add
        /// Duplicate.
        /// </summary>
        public const string ViewAdmin = "View Admin";

        public const string PrintAdmin = "Print Admin";

        public const string ExportAdmin = "Export Admin";

        public const string DuplicateAdmin = "Duplicate Admin";

        public const string ViewChanneling = "View Channeling";

        public const string PrintChanneling = "Print Channeling";

        public const string ExportChanneling = "Export Channeling";

        public const string ResponseChanneling = "Response Channeling";

        /// <summary>
        /// The value is Sync To COP and lacks the Channeling word that the constant name has.
        /// </summary>
        public const string SyncCOPChanneling = "Sync To COP";

        public const string SearchLocalRefresh = "Search Local Refresh";

        public const string SearchLocalResubmit = "Search Local Resubmit";

        /// <summary>
        /// Fingerprint commands cover stepping between fingers, capture and import, the details and
        /// capture views, card scanning, test targets and scanner calibration.
        /// </summary>
        public const string FingerMoveNext = "Finger Move Next";

        public const string FingerMovePrevious = "Finger Move Previous";

        public const string FingerCapture = "Finger Capture";

        public const string FingerImport = "Finger Import";

        public const string ShowFingerprintDetails = "Show Fingerprint Details";

        public const string ShowFingerprintCapture = "Show Fingerprint Capture";

        public const string CaptureFingerprints = "Capture Fingerprints";

        public const string ScanFingerprintCard = "Scan Fingerprint Card";

        /// <summary>
        /// These values reorder the words of the name, so MitreTestScan becomes Scan Mitre Test
        /// Targets.
        /// </summary>
        public const string MitreTestScan = "Scan Mitre Test Targets";

        public const string MitreTestImportImage = "Import Mitre Test Targets";

        public const string ImportImage = "Import Image";

        public const string ImportFingerprints = "Import Fingerprints";

        public const string CalibrateScanner = "Calibrate Scanner";

        /// <summary>
        /// The photo commands all share the Photo prefix and run from cancel and grab through
        /// cropping, capture, background removal, print, export and scan.
        /// </summary>
        public const string PhotoCancel = "Photo Cancel";

        public const string PhotoGrab = "Photo Grab";

        public const string PhotoCropPage = "Photo Crop Page";

        public const string PhotoCropImage = "Photo Crop Image";

        public const string PhotoCaptureFront = "Photo Capture Front";

        public const string PhotoImport = "Photo Import";

        public const string PhotoRemoveBackground = "Photo Remove Background";

        public const string PhotoPrint = "Photo Print";

        public const string PhotoExport = "Photo Export";

        public const string PhotoScan = "Photo Scan";

        /// <summary>
        /// SignatureGrab and SignatureImportApplicant share the Signature prefix, while PrintPage
        /// between them has no prefix.
        /// </summary>
        public const string SignatureGrab = "Signature Grab";

        public const string PrintPage = "Print Page";

        public const string SignatureImportApplicant = "Signature Import Applicant";

        public const string PreEnrollmentLookup = "Pre Enrollment Lookup";
    }
}
