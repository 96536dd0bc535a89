/*
 * Dialog window that shows a scanning error heading and message for a given scanner, using a view
 * model created in the main constructor. The window passes itself to that view model as
 * CloseDialog. ButtonPressed sets the dialog result and closes the window through the dispatcher.
 * Dispose cleans up the view model. Dependency properties with defaults expose styling values for
 * the image and border.
 */
using System;
using System.Windows;
using System.Windows.Media;

using CyvaTro.Abstract;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.ViewModel;
using CyvaTro.UI.Views.UserControls;

namespace CyvaTro.Fingerprint.Views;

/// <summary>
/// Interaction logic for ScanningError.xaml
/// </summary>
public partial class ScanningError : DialogWindow, IDialogResult, IDisposable
{
    public ScanningError()
    {
        // For editing purposes only
        InitializeComponent();
    }

    public ScanningError(FingercyvaTroner scanner, string heading, string message)
    {
        InitializeComponent();

        // Setting DataContext here makes the new view model the binding source before the window
        // is shown.
        ViewModel = new ScanningErrorViewModel
        {
            Scanner = scanner,
            Heading = heading,
            Message = message,
            CloseDialog = this
        };
    }

    public ScanningErrorViewModel ViewModel
    {
        get => DataContext as ScanningErrorViewModel;
        set => DataContext = value;
    }

    public void ButtonPressed(bool dialogResult)
    {
        // InvokeAsync queues the close on the window's dispatcher, so callers on other threads can
        // report a result, and the method returns before the window closes. WPF throws if
        // DialogResult is set on a window that was not opened with ShowDialog.
        Dispatcher.InvokeAsync(() =>
        {
            DialogResult = dialogResult;
            Close();
        });
    }

    public void Dispose()
    {
        ViewModel.Cleanup();
    }

    /// <summary>
    /// Defaults to true, so the image is shown unless it is switched off.
    /// </summary>
    public static readonly DependencyProperty ShowImageProperty =
        DependencyProperty.Register(nameof(ShowImage), typeof(bool), typeof(ScanningError),
            new PropertyMetadata(true));

    public bool ShowImage
    {
        get => (bool)GetValue(ShowImageProperty);
        set => SetValue(ShowImageProperty, value);
    }

    public static readonly DependencyProperty HasShadowProperty =
        DependencyProperty.Register(nameof(HasShadow), typeof(bool), typeof(ScanningError),
            new PropertyMetadata(false));

    public bool HasShadow
    {
        get => (bool)GetValue(HasShadowProperty);
        set => SetValue(HasShadowProperty, value);
    }

    /// <summary>
    /// Padding and margin both default to 5 device-independent units on each side.
    /// </summary>
    public static readonly DependencyProperty BorderPaddingProperty =
        DependencyProperty.Register(nameof(BorderPadding), typeof(Thickness), typeof(ScanningError),
            new PropertyMetadata(new Thickness(5)));

    public Thickness BorderPadding
    {
        get => (Thickness)GetValue(BorderPaddingProperty);
        set => SetValue(BorderPaddingProperty, value);
    }

    public static readonly DependencyProperty BorderMarginProperty =
        DependencyProperty.Register(nameof(BorderMargin), typeof(Thickness), typeof(ScanningError),
            new PropertyMetadata(new Thickness(5)));

    public Thickness BorderMargin
    {
        get => (Thickness)GetValue(BorderMarginProperty);
        set => SetValue(BorderMarginProperty, value);
    }

    /// <summary>
    /// Defaults to AntiqueWhite. The predefined Brushes instances are frozen, so one can be shared
    /// as a default across all windows.
    /// </summary>
    public static readonly DependencyProperty BorderBackgroundProperty =
        DependencyProperty.Register(nameof(BorderBackground), typeof(SolidColorBrush), typeof(ScanningError),
            new PropertyMetadata(Brushes.AntiqueWhite));

    public SolidColorBrush BorderBackground
    {
        get => (SolidColorBrush)GetValue(BorderBackgroundProperty);
        set => SetValue(BorderBackgroundProperty, value);
    }

    /// <summary>
    /// Typed as Thickness and defaulting to 9 on all four sides.
    /// </summary>
    public static readonly DependencyProperty BorderCornerRadiusProperty =
        DependencyProperty.Register(nameof(BorderCornerRadius), typeof(Thickness), typeof(ScanningError),
            new PropertyMetadata(new Thickness(9)));

    public Thickness BorderCornerRadius
    {
        get => (Thickness)GetValue(BorderCornerRadiusProperty);
        set => SetValue(BorderCornerRadiusProperty, value);
    }
}
