/*
 * Turns processor idle states on or off for the active power scheme by running powercfg commands
 * through the imported ShellService. Errors are swallowed, so callers get no sign of failure.
 */
using CyvaTro.UI;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Services
{
    [Export(typeof(PowerService))]
    public class PowerService
    {
        [Import(typeof(ShellService))]
        public ShellService ShellService { get; set; }

        public void DisableProcessorIdle(bool disable)
        {
            try
            {
                if (disable)
                {
                    DisableIdleCStates();
                }
                else
                {
                    EnableIdleCStates();
                }
            }
            catch
            {
            }
        }

        private void DisableIdleCStates()
        {
            ShellService.RunShellHidden("powercfg /SETACVALUEINDEX SCHEME_CURRENT SUB_PROCESSOR IDLEDISABLE 1");
            // Setting the AC value only changes the stored scheme. Reapplying the current scheme
            // with /S makes the new IDLEDISABLE value take effect.
            ShellService.RunShellHidden("powercfg /S SCHEME_CURRENT");
        }

        private void EnableIdleCStates()
        {
            ShellService.RunShellHidden("powercfg /SETACVALUEINDEX SCHEME_CURRENT SUB_PROCESSOR IDLEDISABLE 0");
            ShellService.RunShellHidden("powercfg /S SCHEME_CURRENT");
        }
    }
}
