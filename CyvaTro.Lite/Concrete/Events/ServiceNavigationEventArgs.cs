namespace CyvaTro.Lite.Concrete.Events;

/// <summary>Asks the workflow to move to the next (forward) or the previous step.</summary>
public class ServiceNavigationEventArgs(bool isForward) : EventArgs
{
    /// <summary>
    /// True moves to the next step, false to the previous one.
    /// </summary>
    public bool IsForward { get; } = isForward;
}
