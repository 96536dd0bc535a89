/*
 * Filled by reference from GetLicenseInfo with a result and a driver error detail.
 */
using System.Runtime.InteropServices;

namespace CyvaTro.Libraries.Greenbit.Structs
{
    [StructLayout(LayoutKind.Sequential)]
    public struct LicenseUsbScannerCheck
    {
        public int Result;
        public uint UsbDriverErrorCodeDetail;
    }
}
