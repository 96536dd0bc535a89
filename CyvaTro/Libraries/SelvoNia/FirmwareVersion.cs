using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Represents a firmware version.
    /// </summary>
    public class FirmwareVersion
    {
        #region Constructors
        /// <summary>
        /// Only the library creates instances. Every value is stored exactly as passed, without
        /// validation, and none can change later. Equals is not overridden, so two instances
        /// wrapping the same handle are still unequal.
        /// </summary>
        internal FirmwareVersion(IntPtr handle, string versionName, int versionNumber, bool isInstalled, bool isMostRecent)
        {
            Handle = handle;
            VersionName = versionName;
            VersionNumber = versionNumber;
            IsInstalled = isInstalled;
            IsMostRecent = isMostRecent;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the firmware handle.
        /// </summary>
        /// <value>The handle.</value>
        public IntPtr Handle { get; }
        /// <summary>
        /// Gets a value indicating whether this firmware version is currently installed.
        /// </summary>
        /// <value><c>true</c> if this instance is installed; otherwise, <c>false</c>.</value>
        public bool IsInstalled { get; }
        /// <summary>
        /// Gets a value indicating whether this firmware version is the most recent version available.
        /// </summary>
        /// <value><c>true</c> if this is the most recent version; otherwise, <c>false</c>.</value>
        public bool IsMostRecent { get; }

        /// <summary>
        /// Gets the name of the firmware version.
        /// </summary>
        /// <value>The name.</value>
        public string VersionName { get; }

        /// <summary>
        /// Gets the numeric firmware version.
        /// </summary>
        /// <value>The number.</value>
        public int VersionNumber { get; }
        #endregion
    }
}
