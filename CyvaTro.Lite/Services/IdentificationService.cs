/*
 * Static helpers that return the machine name and the file version read from the executing
 * assembly's file on disk.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace CyvaTro.Lite.Services;

public static class IdentificationService
{
    public static string GetMachineName()
    {
        return Environment.MachineName;
    }

    public static string GetVersionNumber()
    {
        var fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

        return fileVersionInfo.FileVersion;
    }
}
