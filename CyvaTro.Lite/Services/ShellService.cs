/*
 * Runs a command line through cmd.exe with no visible window and blocks until it exits.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;

namespace CyvaTro.Lite.Services
{
    [Export(typeof(ShellService))]
    public class ShellService
    {
        public void RunShellHidden(string cmd)
        {
            using(Process process = new Process())
            {
                process.StartInfo = new ProcessStartInfo()
                {
                    FileName = "cmd.exe",
                    Arguments = "/C " + cmd,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                process.Start();
                // The call waits for cmd to finish. The exit code and output are not read, so
                // failures of the command go unnoticed.
                process.WaitForExit();
            }
        }
    }
}
