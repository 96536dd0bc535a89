using System;
using System.IO.Pipes;

namespace CyvaTro.Lite.Services;

public static class NamedPipeService
{
    /// <summary>
    /// Asks the power manager over a named pipe to disable or re-enable processor idle.
    /// True disables processor idle, false re-enables it.
    /// </summary>
    public static void DisableProcessorIdle(bool disable)
    {
        try
        {
            using var client = new NamedPipeClientStream("PowerManager");

            // Waits at most one second for the pipe server. Any connect or write error is
            // swallowed, so the request can silently not happen.
            client.Connect(1000);

            // Sends one byte: 1 to disable, 0 to re-enable.
            client.WriteByte(Convert.ToByte(disable));
        }
        catch (Exception)
        {
            // ignored
        }

    }
}
