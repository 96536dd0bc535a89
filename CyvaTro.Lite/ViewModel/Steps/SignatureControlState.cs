/*
 * Observable state for a signature step. It holds whether any strokes were drawn, the rendered
 * signature image, and three separate acceptance flags, and each value raises change notification
 * through SetProperty so bound views refresh.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows.Media.Imaging;

namespace CyvaTro.Lite.ViewModel.Steps;

public class SignatureControlState : ObservableObject
{
    private bool _hasStrokes;
    /// <summary>
    /// Stays null until a rendered image is assigned.
    /// </summary>
    private BitmapSource? _signatureBitmapSource;
    private bool _accept1;
    private bool _accept2;
    private bool _accept3;

    public bool HasStrokes
    {
        get => _hasStrokes;
        set => SetProperty(ref _hasStrokes, value);
    }

    public BitmapSource? SignatureBitmapSource
    {
        get => _signatureBitmapSource;
        set => SetProperty(ref _signatureBitmapSource, value);
    }

    /// <summary>
    /// Each flag is stored and notified on its own, and nothing here links them to each other or to
    /// HasStrokes.
    /// </summary>
    public bool Accept1
    {
        get => _accept1;
        set => SetProperty(ref _accept1, value);
    }

    public bool Accept2
    {
        get => _accept2;
        set => SetProperty(ref _accept2, value);
    }

    public bool Accept3
    {
        get => _accept3;
        set => SetProperty(ref _accept3, value);
    }
}
