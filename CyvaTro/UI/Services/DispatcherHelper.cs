using System.Windows.Threading;

namespace CyvaTro.UI.Services;

/// <summary>
/// Runs work on the UI thread. <see cref="Initialize"/> is called once from the UI thread at start-up.
/// </summary>
public static class DispatcherHelper
{
    public static Dispatcher UIDispatcher { get; private set; }

    /// <summary>
    /// Only the first call counts. CurrentDispatcher belongs to the calling thread, so that call
    /// must run on the UI thread.
    /// </summary>
    public static void Initialize() => UIDispatcher ??= Dispatcher.CurrentDispatcher;

    /// <summary>
    /// Needs Initialize to have run first. The action is queued and runs later on the UI thread.
    /// </summary>
    public static DispatcherOperation RunAsync(Action action) => UIDispatcher.BeginInvoke(action);
}
