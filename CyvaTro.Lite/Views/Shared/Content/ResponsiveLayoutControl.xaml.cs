/*
 * Code-behind for a layout control whose markup is defined in XAML; it adds a single content
 * property that the markup can bind to.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Shared.Content;

/// <summary>
///     Interaction logic for ResponsiveLayoutControl.xaml
/// </summary>
public partial class ResponsiveLayoutControl : UserControl
{
    /// <summary>
    /// Holds any object for the layout to present; it stays null until it is set.
    /// </summary>
    public static readonly DependencyProperty HorizontalContentProperty =
        DependencyProperty.Register(nameof(HorizontalContent), typeof(object),
            typeof(ResponsiveLayoutControl), new PropertyMetadata(null));

    public ResponsiveLayoutControl()
    {
        InitializeComponent();
    }

    public object HorizontalContent
    {
        get => GetValue(HorizontalContentProperty);
        set => SetValue(HorizontalContentProperty, value);
    }
}
