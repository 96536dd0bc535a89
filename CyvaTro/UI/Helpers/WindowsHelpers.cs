using System;
using System.Runtime.InteropServices;

namespace CyvaTro.UI.Helpers
{
    public static class WindowsHelpers
    {
        [DllImport("user32.dll")]
        private static extern uint GetDpiForWindow(IntPtr hwnd);

        /// <summary>
        /// The display scaling of the window (1.0 at 96 dpi).
        /// </summary>
        public static double GetScalingFactor(IntPtr hwnd) => GetDpiForWindow(hwnd) / 96.0;
    }
}
