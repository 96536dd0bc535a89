namespace CyvaTro.Contracts.Models.Settings
{
    public class StationSettings
    {
        /// <summary>
        /// Defaults apply whenever a value is omitted. FullScreen and ShowLocationQRCode default to
        /// on; the rest default to off or null.
        /// </summary>
        public bool HasPrintingServices { get; set; } = false;
        public string? PrinterName { get; set; } = null;
        public bool LogoutAfterSubmission { get; set; } = false;
        public string? ORI { get; set; } = null;
        public bool FullScreen { get; set; } = true;
        public bool ShowLocationQRCode { get; set; } = true;

        // Base64-encoded, parseable image of the listing agency logo used on printed cards and reports.
        public string? LogoUrl { get; set; } = null;

        // The entropy used in the AES encryption for this station
        public string? AesEntropy { get; set; } = null;

        // Threshold: pixel value less than this will be considered black.
        // https://sourceforge.net/p/mindtect/discussion/176243/thread/d80b96bd/
        // For black point, the value of 1 may be sufficient, because the prints are quite dark.
        public int? BlackPoint { get; set; } = null;

        // Threshold: pixel value greater than this will be considered white
        // For white point, the value of 255 is more valid, because the prints do have enough white points.
        public int? WhitePoint { get; set; } = null;

        /// <summary>
        /// Has no initializer, unlike the settings above; it is null unless configured.
        /// </summary>
        public string? IronPdfKey { get; set; }
    }
}
