// Stand-in for the TWAIN/WIA device list (IFlatbedScanners), which cannot be reached here: it lists the one
// stand-in flatbed scanner (stubs/Flatbed/FlatbedScanner.cs) and reports no TWAIN driver installed.
using System.ComponentModel.Composition;
using CyvaTro.Abstract;

namespace CyvaTro.Fingerprint.Flatbed
{
    [Export(typeof(IFlatbedScanners))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class FlatbedScanners : IFlatbedScanners
    {
        public bool IsTwainInstalled => false;

        public Task<IList<string>> GetDevicesAsync() => Task.FromResult<IList<string>>(new List<string> { "Flatbed (stand-in)" });

        public void Initialize()
        {
        }

        public void Dispose()
        {
        }
    }
}
