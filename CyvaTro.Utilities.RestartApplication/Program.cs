/*
 * Waits until no process named after the given executable is running, then starts that executable
 * again and exits.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace CyvaTro.Utilities.RestartApplication;

class Program
{
    static void Main(string[] args)
    {
        string path = args[0];
        // Drops the extension, so "app.exe" matches processes named "app".
        string processName = Path.GetFileNameWithoutExtension(path);

        while (Process.GetProcessesByName(processName).Length != 0) { }

        Process.Start(path);

        Environment.Exit(0);
    }
}
