namespace CyvaTro.Fingerprint.ViewModel;

[Export(typeof(HandControlViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
public class HandControlViewModel
     : ObservableObject
{
    protected virtual void OnShowAnnotationDialog(FingerAnnotationEventArgs e)
    {
        ShowAnnotationDialog?.Invoke(this, e);
    }
    public event EventHandler<FingerAnnotationEventArgs> ShowAnnotationDialog;

    public FingerPosition FingerPosition { get; set; }
}
