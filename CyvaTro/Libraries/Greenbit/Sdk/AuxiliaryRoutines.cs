using System;
using CyvaTro.Libraries.Greenbit.Enums;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace CyvaTro.Libraries.Greenbit.Sdk;

/// <summary>
/// Wrappers over GreenbitDll; any code other than Success makes CheckForError throw
/// InvalidOperationException.
/// </summary>
public static class AuxiliaryRoutines
{
    /// <summary>
    /// Return the dimensions of an user area inside the memory of the device.
    /// </summary>
    /// <returns>The dimension of an user area inside the memory of the device if the function is executed correctly,
    /// otherwise it returns a GBMSAPI error code.</returns>
    public static int GetUserDataSize()
    {
        // A failed call throws before the size is returned.
        GreenbitDll.CheckForError(GreenbitDll.GetUserDataSize(out int userDataSize));
        return userDataSize;
    }

    /// <summary>
    /// Read data from an user area inside the device memory.
    /// </summary>
    /// <param name="address">Starting address in the device memory from which reading. The address parameter must be equal or bigger than
    /// zero and smaller than the dimension of the user area</param>
    /// <param name="size">Number of data byte to read. The sum of the address parameter and the size parameter must be smaller than the
    /// dimension of the user area</param>
    /// <returns>A buffer of bytes containing the read data</returns>
    /// <exception cref="GreenbitException">if the function cannot be completed successfully.</exception>
    public static byte[] ReadUserData(uint address, int size)
    {
        var buffer = new byte[size];
        // The native call writes through a pointer, so an unmanaged buffer is used and copied out
        // only after the call succeeds. A negative size fails at the array allocation, before any
        // native call.
        var userDataBuffer = Marshal.AllocHGlobal(size);
        try
        {
            GreenbitDll.CheckForError(GreenbitDll.ReadUserData(address, (uint)size, userDataBuffer));
            Marshal.Copy(userDataBuffer, buffer, 0, size);
        }
        finally
        {
            // Freed even when the native call fails.
            Marshal.FreeHGlobal(userDataBuffer);
        }

        return buffer;
    }

    /// <summary>
    /// Write data into an user area of the device memory.
    /// </summary>
    /// <param name="address">Starting address in the device memory from which writing. The address parameter must be equal or bigger than
    /// zero and smaller than the dimension of the user area</param>
    /// <param name="data">User data to save in the device memory. The sum of the address parameter and the length of the data buffer must be
    /// smaller than the dimension of the user area.</param>
    /// <exception cref="GreenbitException">if the function cannot be completed successfully.</exception>
    public static void WriteUserData(uint address, byte[] data)
    {
        var userDataBuffer = Marshal.AllocHGlobal(data.Length);
        try
        {
            // Copied to unmanaged memory first because the native side reads through a pointer.
            Marshal.Copy(data, 0, userDataBuffer, data.Length);
            GreenbitDll.CheckForError(GreenbitDll.WriteUserData(address, (uint)data.Length, userDataBuffer));
        }
        finally
        {
            Marshal.FreeHGlobal(userDataBuffer);
        }
    }

    /// <summary>
    /// Return the version of the executing assembly.
    /// </summary>
    /// <returns>The version of the executing assembly.</returns>
    public static Version GetMultiScanApiVersion()
    {
        // The version of this wrapper assembly, not of the native library; see GetDllVersion.
        return Assembly.GetExecutingAssembly().GetName().Version;
    }

    /// <summary>
    /// Return the version of the GBMSAPI 64-bit library.
    /// </summary>
    public static string GetDllVersion()
    {
        // The native side writes the library name into this 256-character buffer.
        var dllVersionBuilder = new StringBuilder(256);
        // The four version numbers are discarded; only the name text is returned.
        GreenbitDll.CheckForError(GreenbitDll.GetUnderlyingLibraryDllVersion(out var majorV, out var minorV, out var revisionV, out var alpha, dllVersionBuilder));
        return dllVersionBuilder.ToString();
    }

    public static ErrorCodes GBMSAPI_NET_GetUSBErrorCode()
    {
        GreenbitDll.CheckForError(GreenbitDll.GetUSBErrorCode(out var errorCode));
        // The native uint is cast to ErrorCodes; an unknown code stays a bare number.
        return (ErrorCodes)errorCode;
    }

    public static uint GetProductionDate()
    {
        // The counter is discarded and the production date returned as the raw number.
        GreenbitDll.CheckForError(GreenbitDll.GetScannerStatistics(out _, out var productionDate));
        return productionDate;
    }
}
