/*
 * Holds the state of one shared busy overlay. Showing it switches the cursor to wait and hiding it
 * switches back to the arrow, while Increment derives the progress percentage from Current and
 * Count.
 */
using System.ComponentModel.Composition;

using CommunityToolkit.Mvvm.ComponentModel;

using CyvaTro.Abstract;

using static System.ComponentModel.Composition.CreationPolicy;

namespace CyvaTro.Concrete;

[Export(typeof(IBusyViewModel)), PartCreationPolicy(Shared)]
public class BusyViewModel : ObservableObject, IBusyViewModel
{
    private bool _visible;
    private string _text;
    private string _message;
    private bool _isIndeterminate;
    private double _progress;

    [Import(typeof(ICursor))]
    public ICursor Cursor { get; set; }

    public void Initialize()
    {
        // Resets to a visible, determinate bar at 0 of 1; set Count afterwards, since it is reset
        // here.
        IsIndeterminate = false;
        Visible = true;
        Count = 1;
        Current = 0;
        Progress = 0.0;
    }

    public bool Visible
    {
        get => _visible;
        set
        {
            // SetProperty returns false when the value is unchanged, so the cursor only switches
            // on a real change; Cursor must be imported before Visible is set.
            if (!SetProperty(ref _visible, value))
            {
                return;
            }

            if (_visible)
            {
                Cursor.Wait();
            }
            else
            {
                Cursor.Arrow();
            }
        }
    }

    public string Text
    {
        get => _text;
        set => SetProperty(ref _text, value);
    }

    public string Message
    {
        get => _message;
        set => SetProperty(ref _message, value);
    }

    public bool IsIndeterminate
    {
        get => _isIndeterminate;
        set => SetProperty(ref _isIndeterminate, value);
    }

    public double Progress
    {
        get => _progress;
        set => SetProperty(ref _progress, value);
    }

    /// <summary>
    /// Current and Count raise no change notification; only Progress does.
    /// </summary>
    public int Current { get; set; }

    public int Count { get; set; }

    public void Increment()
    {
        ++Current;
        // Float percentage: with Count 4 the first call gives 25; with Count 0 it gives infinity.
        Progress = Current * 100.0f / Count;
    }
}
