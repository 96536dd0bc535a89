/*
 * Pairs a device identifier with a serial number marshaled inline as a fixed 127-character string.
 */
using CyvaTro.Libraries.Greenbit.Enums;
using System.Runtime.InteropServices;

namespace CyvaTro.Libraries.Greenbit.Structs
{
    public struct DeviceInfo
    {
        public const int MaxDevices = 255;
        public DeviceName DeviceId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 127)]
        public string SerialNumber;
    }
}
