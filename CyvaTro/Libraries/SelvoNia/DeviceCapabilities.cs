using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides information about the capabilities of the device.
    /// </summary>
    public class DeviceCapabilities
    {
        /// <summary>
        /// Leaves every flag false, so a default instance reports no certification and no licenses.
        /// </summary>
        internal DeviceCapabilities()
        {
        }

        /// <summary>
        /// flatsLicensed sets IdFlats4SlapLicensed, rollsLicensed sets FbiRollLicensed, and
        /// slapsLicensed sets Fbi4SlapLicensed. The newer names read these obsolete properties, so
        /// the obsolete ones remain the storage.
        /// </summary>
        internal DeviceCapabilities(bool certified, bool flatsLicensed, bool rollsLicensed, bool slapsLicensed)
        {
            Certified = certified;
            IdFlats4SlapLicensed = flatsLicensed;
            FbiRollLicensed = rollsLicensed;
            Fbi4SlapLicensed = slapsLicensed;
        }

        /// <summary>
        /// Gets a value indicating whether the specified device is either FAP 20 or FAP 30 certified
        /// by the Federal Bureau of Investigation.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the device is certified; otherwise, <c>false</c>.
        /// </value>
        public bool Certified { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the device has a FingerJet ID Flats license.
        /// </summary>
        public bool FlatsLicensed
        {
            get
            {
                // FlatsLicensed and IdFlats2SlapLicensed both return this same value.
                return IdFlats4SlapLicensed;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device has a FingerJet ID Rolls license.
        /// </summary>
        public bool RollsLicensed
        {
            get
            {
                return FbiRollLicensed;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device has a FingerJet ID Slaps license.
        /// </summary>
        public bool SlapsLicensed
        {
            get
            {
                return Fbi4SlapLicensed;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device has a FingerJet ID Rolls license.
        /// </summary>
        [Obsolete("Use RollsLicensed instead.")]
        public bool FbiRollLicensed { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the device has a FingerJet ID Slaps license.
        /// </summary>
        [Obsolete("Use SlapsLicensed instead.")]
        public bool Fbi1SlapLicensed
        {
            get
            {
                // Fbi1SlapLicensed and SlapsLicensed both mirror Fbi4SlapLicensed; no separate
                // one-slap flag exists.
                return Fbi4SlapLicensed;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device has a FingerJet ID Slaps license.
        /// </summary>
        [Obsolete("Use SlapsLicensed instead.")]
        public bool Fbi4SlapLicensed { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the device has a FingerJet ID Flats license.
        /// </summary>
        [Obsolete("Use FlatsLicensed instead.")]
        public bool IdFlats2SlapLicensed
        {
            get
            {
                return IdFlats4SlapLicensed;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device has a FingerJet ID Flats license.
        /// </summary>
        [Obsolete("Use FlatsLicensed instead.")]
        public bool IdFlats4SlapLicensed { get; private set; }
    }
}
