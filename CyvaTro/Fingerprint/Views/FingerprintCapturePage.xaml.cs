/*
 * Capture page that gives its fingerprint window to the imported view model when loaded and then
 * queues the view model's initialization on the dispatcher. The view model is disposed when the
 * page unloads.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CyvaTro.Fingerprint.ViewModel;

namespace CyvaTro.Fingerprint.Views;

[Export(typeof(UserControl))] 
[ExportMetadata("PageName", "Fingerprint Capture")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class FingerprintCapturePage : UserControl
{
    public FingerprintCapturePage()
    {
        InitializeComponent();
    }

    [Import]
    public FingerprintCaptureViewModel ViewModel
    {
        get => DataContext as FingerprintCaptureViewModel;
        set => DataContext = value;
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.SetUpViewWindow(FingerprintWindow);

        // ContextIdle priority lets higher-priority queued layout and render work run first, so
        // Initialize starts after the window has been handed over and laid out.
        await Dispatcher.BeginInvoke(new Action(ViewModel.Initialize), DispatcherPriority.ContextIdle);
    }

    private void Page_Unloaded(object sender, RoutedEventArgs e)
    {
        ViewModel.Dispose();
    }
}
