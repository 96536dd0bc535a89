/*
 * Observable error entry whose message and ignore flag both go through SetProperty, which raises
 * change notifications only when the new value differs from the stored one.
 */
using CommunityToolkit.Mvvm.ComponentModel;


namespace CyvaTro.Fingerprint.Models
{
  public class CaptureError : ObservableObject
  {
    private string? _message;

    public CaptureError()
    {
    }
    public CaptureError(string? message) => Message = message;

    public string? Message
    {
      get => _message;
      set => SetProperty(ref _message, value);
    }

    private bool _ignore;
    public bool Ignore
    {
      get => _ignore;
      set => SetProperty(ref _ignore, value);
    }
  }
}
