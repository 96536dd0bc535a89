// Stand-in for the driver's licence card reader (a barcode/magnetic-stripe device), which cannot be reached here.
// It reads nothing: ReadDevice returns at once as if no card were presented, and no MessageReceived is raised.
using System;
using System.ComponentModel.Composition;
using CyvaTro.Concrete;
using CyvaTro.DriversLicense.Abstract;

namespace CyvaTro.DriversLicense
{
    [Export(typeof(IDriversLicenseReader))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DriversLicenseReader : IDriversLicenseReader
    {
        public event EventHandler<MessageEventArgs> MessageReceived;

        public void ReadDevice()
        {
        }

        public void CloseDevice()
        {
        }
    }
}
