/*
 * Observable state holding the current finger position, which is null when none is set, and a
 * completed flag, both raised through ObservableObject.SetProperty.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Lite.ViewModel.Steps;

public class FingerprintCaptureControlState : ObservableObject
{
    private FingerPosition? _currentFinger;
    private bool _completed;

    public FingerPosition? CurrentFinger
    {
        get { return _currentFinger; }
        set
        {
            // Equal values return early, so no change notification is raised.
            if (_currentFinger == value)
            {
                return;
            }

            SetProperty(ref _currentFinger, value);
        }
    }

    public bool Completed { get { return _completed; } set { SetProperty(ref _completed, value); } }
}
