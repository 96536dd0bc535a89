namespace CyvaTro.Fingerprint.ViewModel;

[Export(typeof(HandInitializationViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
public class HandInitializationViewModel
     : ObservableObject
{
    private int _percentage;
    public int Percentage
    {
        get => _percentage;
        set => SetProperty(ref _percentage, value);
    }
}
