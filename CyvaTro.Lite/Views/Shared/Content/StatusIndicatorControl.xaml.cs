/*
 * Code-behind for a status indicator whose markup is defined in XAML; it adds a Status property
 * that the markup can bind to.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Shared.Content;

/// <summary>
///     Interaction logic for StatusIndicatorControl.xaml.
/// </summary>
public partial class StatusIndicatorControl : UserControl
{
    /// <summary>
    /// Reads Error until a status is assigned.
    /// </summary>
    public static readonly DependencyProperty StatusProperty =
        DependencyProperty.Register(nameof(Status), typeof(IndicatorStatus),
            typeof(StatusIndicatorControl), new PropertyMetadata(IndicatorStatus.Error));

    public StatusIndicatorControl()
    {
        InitializeComponent();
    }

    public IndicatorStatus Status
    {
        get => (IndicatorStatus)GetValue(StatusProperty);
        set => SetValue(StatusProperty, value);
    }
}
