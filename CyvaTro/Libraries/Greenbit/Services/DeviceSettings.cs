using CyvaTro.Libraries.Greenbit.Enums;
using CyvaTro.Libraries.Greenbit.Structs;

namespace CyvaTro.Libraries.Greenbit.Services;

/// <summary>
/// Checks only that the caller's buffer is usable. Nothing here fills it, so deviceNumber is zero
/// whenever this returns.
/// </summary>
public class DeviceSettings
{
    /// <summary>
    /// Checks the array meant to hold the serialized data of devices attached to the system.
    /// </summary>
    /// <param name="deviceList">The array that will hold the serialized devices. The array must be allocated on the managed
    /// side, before calling the method. Must have at least 255 elements allocated.</param>
    /// <param name="deviceNumber">Always set to zero.</param>
    /// <param name="errorCode">Always set to zero.</param>
    /// <returns>Parameter, if the array is missing or too small, otherwise Success.</returns>
    public static ErrorCodes GetAttachedDeviceList(DeviceInfo[] deviceList, out int deviceNumber, out uint errorCode)
    {
        errorCode = 0u;
        deviceNumber = 0;

        // Null and short arrays both fail with Parameter. The outs were zeroed first, so they read
        // zero on this path too.
        if (deviceList == null || deviceList.Length < DeviceInfo.MaxDevices)
        {
            return ErrorCodes.Parameter;
        }

        return ErrorCodes.Success;
    }
}
