using System.ComponentModel;
using System.ComponentModel.Composition;

using CyvaTro.Abstract;

namespace CyvaTro.UI.Services;

/// <summary>
/// Base of a long-running service that shows its progress on the shared busy view model.
/// </summary>
public abstract class BusyService
{
    /// <summary>
    /// MEF sets this after construction, so it cannot be used from a derived constructor.
    /// </summary>
    [Import]
    public IBusyViewModel BusyViewModel { get; set; }

    protected int ProgressTotal
    {
        get => BusyViewModel.Count;
        // Setting a new total always restarts Current at 0, so progress counts from the start of
        // the new total.
        set
        {
            BusyViewModel.Count = value;
            BusyViewModel.Current = 0;
        }
    }

    protected void IncrementProgress() => BusyViewModel.Increment();

    /// <summary>
    /// Derived services put their long-running work here and report it through ProgressTotal and
    /// IncrementProgress.
    /// </summary>
    protected abstract Task DoWork(DoWorkEventArgs e);

    protected virtual void OnInitialize()
    {
    }

    protected virtual void OnCompleted(RunWorkerCompletedEventArgs e)
    {
    }
}
