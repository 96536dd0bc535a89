using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace CyvaTro.UI.Services
{
    /// <summary>
    /// Restarts the program: starts the restart utility (CyvaTro.Utilities.RestartApplication, beside the program),
    /// which waits until this program has exited and starts it again, then shuts this program down.
    /// </summary>
    [Export(typeof(RestartService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RestartService
    {
        public const string UtilityName = "CyvaTro.Utilities.RestartApplication.exe";

        public void RestartApplication()
        {
            var startInfo = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, UtilityName)) { UseShellExecute = false };
            // The utility's only argument is this program's executable path, so it can start the
            // program again.
            startInfo.ArgumentList.Add(Environment.ProcessPath);
            Process.Start(startInfo);

            // Shutdown follows Process.Start, so the utility is already running and waiting for
            // this process to exit.
            Application.Current.Shutdown();
        }
    }
}
