// Stand-in for the driver's licence card reader (a barcode/magnetic-stripe device), which cannot be reached here.
// It reads nothing: ReadDevice waits, as if no card were presented, until CloseDevice; no MessageReceived is raised.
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
        private readonly System.Threading.ManualResetEventSlim _closed = new();

        public event EventHandler<MessageEventArgs> MessageReceived;

        public void ReadDevice()
        {
            _closed.Reset();
            _closed.Wait();
        }

        public void CloseDevice()
        {
            _closed.Set();
        }
    }
}
