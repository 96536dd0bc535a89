using System;
using CyvaTro.Concrete;

namespace CyvaTro.DriversLicense.Abstract
{
    /// <summary>
    /// A device that reads the barcode (AAMVA text) of a driver's licence or identification card.
    /// </summary>
    public interface IDriversLicenseReader
    {
        /// <summary>Raised with the text read from each card.</summary>
        event EventHandler<MessageEventArgs> MessageReceived;

        /// <summary>Reads the device until it is closed.</summary>
        void ReadDevice();

        /// <summary>
        /// Closes the device, which ends a running ReadDevice.
        /// </summary>
        void CloseDevice();
    }
}
