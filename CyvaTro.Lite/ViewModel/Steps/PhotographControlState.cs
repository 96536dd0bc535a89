/*
 * Holds whether a photo was captured; the photograph step's Validate returns it.
 */
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Lite.ViewModel.Steps;
public class PhotographControlState : ViewModelBase
{
    private bool _photoCaptured;

    public bool PhotoCaptured
    {
        get { return _photoCaptured; }
        set { SetProperty(ref _photoCaptured, value); }
    }
}
