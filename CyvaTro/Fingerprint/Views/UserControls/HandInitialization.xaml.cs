using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Fingerprint.ViewModel;

namespace CyvaTro.Fingerprint.Views.UserControls;

/// <summary>
/// Interaction logic for HandInitialization.xaml
/// </summary>
public partial class HandInitialization
{
    /// <summary>
    /// Initialize the HandInitialization instance.
    /// </summary>
    public HandInitialization()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Gets the <see cref="HandInitializationViewModel"/> instance available in the usercontrol resources.
    /// </summary>
    public HandInitializationViewModel? ViewModel => this.Resources["ViewModel"] as HandInitializationViewModel;

    /// <summary>
    /// Identifies the <see cref="Percentage"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty PercentageProperty = DependencyProperty.Register("Percentage",
            typeof(int), typeof(HandInitialization), new PropertyMetadata(0, OnPercentageChanged));

    /// <summary>
    /// Gets or sets the current progress
    /// </summary>
    public int Percentage
    {
        get => (int)this.GetValue(PercentageProperty);
        set => this.SetValue(PercentageProperty, value);
    }

    /// <summary>
    /// Pushes each new Percentage onto the view model held in the control's resources, so a value
    /// bound on the control reaches the view model.
    /// </summary>
    private static void OnPercentageChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
        if (source is not HandInitialization control)
            return;

        var percentage = (int)e.NewValue;

        // If the resource is missing or of another type, the value is kept only on the dependency
        // property.
        if (control.ViewModel is not null)
        {
            control.ViewModel.Percentage = percentage;
        }

    }
}
