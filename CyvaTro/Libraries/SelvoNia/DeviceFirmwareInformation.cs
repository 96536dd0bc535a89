using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provide information about the firmware currently installed on the connected device
    /// and newer firmware, if it is available.
    /// </summary>
    public class DeviceFirmwareInformation
    {
        /// <summary>
        /// Holds every version added through AddFirmwareVersion, installed or not, in the order
        /// added.
        /// </summary>
        private readonly List<FirmwareVersion> firmwareVersions = new List<FirmwareVersion>();

        internal DeviceFirmwareInformation()
        {
        }

        /// <summary>
        /// Gets a value indicating the camera version.
        /// </summary>
        public int CameraVersion
        {
            get
            {
                // With no installed version recorded, this reports 0 instead of throwing.
                if (this.CurrentVersion == null)
                {
                    return 0;
                }

                return this.CurrentVersion.VersionNumber;
            }
        }

        /// <summary>
        /// Gets a value indicating the camera version in text form.
        /// </summary>
        public string CameraVersionText
        {
            get
            {
                if (this.CurrentVersion == null)
                {
                    // Same fallback as CameraVersion: the text is empty when no installed version
                    // is known.
                    return string.Empty;
                }

                return this.CurrentVersion.VersionName;
            }
        }

        /// <summary>
        /// Gets a value indicating which version of the data structure the device has.
        /// </summary>
        public int DataStoreVersion
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating if all devices must be restarted to update the firmware (Driftnet devices only).
        /// </summary>
        public bool ReconnectionRequiredToUpdateFirmware
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a value indicating whether the specified device has upgradeable firmware.
        /// </summary>
        public bool Upgradeable
        {
            get
            {
                // An unknown installed version counts as upgradeable, as does an installed version
                // that is not the most recent.
                return (this.CurrentVersion == null || !this.CurrentVersion.IsMostRecent);
            }
        }

        /// <summary>
        /// Gets a value that indicates if the device is an onboard device.
        /// </summary>
        /// <value>
        /// <c>true</c> if the device is an onboard device; otherwise, <c>false</c>.
        /// </value>
        [Obsolete("Onboard is always true.")]
        public bool Onboard => true;

        /// <summary>
        /// Gets a <see cref="T:CyvaTro.Libraries.SelvoNia.FirmwareVersion" /> object representing the firmware version installed on the device.
        /// </summary>
        public FirmwareVersion CurrentVersion
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the firmware versions available for the specified device.
        /// </summary>
        public ReadOnlyCollection<FirmwareVersion> FirmwareVersions => this.firmwareVersions.AsReadOnly();

        /// <summary>
        /// Null is ignored, and duplicates are not checked. If several added versions report
        /// IsInstalled, the last one added becomes CurrentVersion.
        /// </summary>
        internal void AddFirmwareVersion(FirmwareVersion firmwareVersion)
        {
            if (firmwareVersion != null)
            {
                this.firmwareVersions.Add(firmwareVersion);

                if (firmwareVersion.IsInstalled)
                {
                    this.CurrentVersion = firmwareVersion;
                }
            }
        }

        /// <summary>
        /// Gets a short description of the camera type.
        /// </summary>
        public string CameraType
        {
            get;
            internal set;
        }
    }
}
