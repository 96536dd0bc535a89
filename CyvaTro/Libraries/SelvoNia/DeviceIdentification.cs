using System;
using System.Globalization;
using CyvaTro.Libraries.SelvoNia.Properties;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Contains device information applicable to both Driftnet (USB) and onboard (biometrics) devices.
    /// </summary>
    public class DeviceIdentification
    {
        /// <summary>
        /// Provides initial read-only values for the device information.
        /// </summary>
        /// <param name="liveScanType">
        /// Type of live scan.
        /// </param>
        /// <param name="make">
        /// Manufacturer of the device.
        /// </param>
        /// <param name="manufactureDate">
        /// Manufacture date of the device.
        /// </param>
        /// <param name="model">
        /// Model number of the device.
        /// </param>
        /// <param name="serialNumber">
        /// Serial number of the device.
        /// </param>
        /// <param name="supportedOnPlatform">
        /// A value indicating if the device is supported on the platform that the application is running on.
        /// </param>
        public DeviceIdentification(LiveScanType liveScanType, string make, string manufactureDate, string model, string serialNumber, bool supportedOnPlatform)
        {
            // Public, unlike the other constructors in these types. Values are stored without any
            // checks.
            this.LiveScanType = liveScanType;
            this.Make = make;
            this.ManufactureDate = manufactureDate;
            this.Model = model;
            this.SerialNumber = serialNumber;
            this.SupportedOnPlatform = supportedOnPlatform;
        }

        /// <summary>
        /// Gets the manufacturer of the device.
        /// </summary>
        public string Make
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the manufacture date of the device.
        /// </summary>
        public string ManufactureDate
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the model number of the device.
        /// </summary>
        public string Model
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the serial number of the device.
        /// </summary>
        public string SerialNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the type of live scan.
        /// </summary>
        public LiveScanType LiveScanType
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether this device is supported by the operating system.
        /// </summary>
        public bool SupportedOnPlatform
        {
            get;
            private set;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null and objects of any other type give false.
            DeviceIdentification other = obj as DeviceIdentification;

            // All six values must match. Strings compare with ==, which is ordinal and
            // case-sensitive, except that null and empty count as equal. For example, a null Make
            // matches "", but "ab" does not match "AB".
            if (other != null &&
                this.LiveScanType == other.LiveScanType &&
                (this.Make == other.Make || string.IsNullOrEmpty(this.Make) && string.IsNullOrEmpty(other.Make)) &&
                (this.ManufactureDate == other.ManufactureDate || string.IsNullOrEmpty(this.ManufactureDate) && string.IsNullOrEmpty(other.ManufactureDate)) &&
                (this.Model == other.Model || string.IsNullOrEmpty(this.Model) && string.IsNullOrEmpty(other.Model)) &&
                (this.SerialNumber == other.SerialNumber || string.IsNullOrEmpty(this.SerialNumber) && string.IsNullOrEmpty(other.SerialNumber)) &&
                this.SupportedOnPlatform == other.SupportedOnPlatform)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            if (this.LiveScanType.GetHashCode().ToString() + this.Make != null)
                if (this.Make.GetHashCode().ToString() + this.ManufactureDate != null)
                    if (this.ManufactureDate.GetHashCode().ToString() + this.Model != null)
                        if (this.Model.GetHashCode().ToString() + this.SerialNumber != null)
                            return this.SerialNumber.GetHashCode() + this.SupportedOnPlatform.GetHashCode();
                        else
                            return 0;
                    else
                        return 0;
                else
                    return 0;
            else
                return 0;

        }

        /// <summary>
        /// Overwrites all six values in place, so every holder of this instance sees the new
        /// identity. Null is rejected before anything changes.
        /// </summary>
        internal void Assign(DeviceIdentification other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, "other"));
            }

            this.LiveScanType = other.LiveScanType;
            this.Make = other.Make;
            this.ManufactureDate = other.ManufactureDate;
            this.Model = other.Model;
            this.SerialNumber = other.SerialNumber;
            this.SupportedOnPlatform = other.SupportedOnPlatform;
        }
    }
}
