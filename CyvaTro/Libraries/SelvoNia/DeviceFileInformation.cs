namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides version information about the SELVONIA API.
    /// </summary>
    public class DeviceFileInformation
    {
        /// <summary>
        /// Arguments come in file/version pairs: camera driver, camera API, then live scan API.
        /// They are stored as passed with no null or format checks, so any of them may be null.
        /// </summary>
        internal DeviceFileInformation(string cameraDriverFile, string cameraDriverVersion, string cameraApiFile, string cameraApiVersion, string liveScanApiFile, string liveScanApiVersion)
        {
            CameraDriverFile = cameraDriverFile;
            CameraDriverVersion = cameraDriverVersion;
            CameraApiFile = cameraApiFile;
            CameraApiVersion = cameraApiVersion;
            LiveScanApiFile = liveScanApiFile;
            LiveScanApiVersion = liveScanApiVersion;
        }

        /// <summary>
        /// Gets the Camera API file name of the SELVONIA library.
        /// </summary>
        public string CameraApiFile { get; private set; }

        /// <summary>
        /// Gets the version of the SELVONIA library Camera API.
        /// </summary>
        public string CameraApiVersion { get; private set; }

        /// <summary>
        /// Gets the Camera Driver file name of the SELVONIA library.
        /// </summary>
        public string CameraDriverFile { get; private set; }

        /// <summary>
        /// Gets the version of the SELVONIA library Camera Driver.
        /// </summary>
        public string CameraDriverVersion { get; private set; }

        /// <summary>
        /// Gets the LiveScan API file name of the SELVONIA library.
        /// </summary>
        public string LiveScanApiFile { get; private set; }

        /// <summary>
        /// Gets the version of the SELVONIA library LiveScan API.
        /// </summary>
        public string LiveScanApiVersion { get; private set; }
    }
}
