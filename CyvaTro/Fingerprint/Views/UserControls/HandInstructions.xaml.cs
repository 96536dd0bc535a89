using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.ViewModel;

namespace CyvaTro.Fingerprint.Views.UserControls;

/// <summary>
/// Interaction logic for HandInstructions.xaml
/// </summary>
public partial class HandInstructions
{
    /// <summary>
    /// Initialize the HandInstructions instance.
    /// </summary>
    public HandInstructions()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Gets the <see cref="HandInstructionsViewModel"/> instance available in the usercontrol resources.
    /// </summary>
    public HandInstructionsViewModel? ViewModel => this.Resources["ViewModel"] as HandInstructionsViewModel;

    /// <summary>
    /// Identifies the <see cref="FingerPosition"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty FingerPositionProperty = DependencyProperty.Register("FingerPosition",
            typeof(FingerPosition), typeof(HandInstructions), new PropertyMetadata(default(FingerPosition), OnFingerPositionPropertyChanged));

    /// <summary>
    /// Gets or sets the current fingerprint position
    /// </summary>
    public FingerPosition FingerPosition
    {
        get => (FingerPosition)this.GetValue(FingerPositionProperty);
        set => this.SetValue(FingerPositionProperty, value);
    }

    /// <summary>
    /// Forwards each new FingerPosition to the view model held in the control's resources. WPF
    /// calls this only when the value changes, so a value equal to the default never reaches the
    /// view model.
    /// </summary>
    private static void OnFingerPositionPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
        if (source is not HandInstructions control)
            return;

        var fingerPosition = (FingerPosition)e.NewValue;

        // If the resource is missing or of another type, the value is kept only on the dependency
        // property.
        if (control.ViewModel is not null)
        {
            control.ViewModel.FingerPosition = fingerPosition;
        }

    }
}
