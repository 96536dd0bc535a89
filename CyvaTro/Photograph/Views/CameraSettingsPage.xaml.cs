/*
 * Settings page exported under PageName "Camera Settings". MEF injects a CameraSettingsViewModel
 * through ViewModel, which stores it as the DataContext for the XAML bindings.
 */
using System.Windows.Controls;

namespace CyvaTro.Photograph.Views;

using System.ComponentModel.Composition;
using CyvaTro.UI;
using ViewModels;

[Export( typeof( UserControl ) )]
[ExportMetadata( "PageName", "Camera Settings" )]
public partial class CameraSettingsPage : UserControl
{
    public CameraSettingsPage()
    {
        InitializeComponent();
    }

    [Import]
    internal CameraSettingsViewModel ViewModel
    {
        // Returns null if the DataContext holds some other type.
        get => DataContext as CameraSettingsViewModel;
        set => DataContext = value;
    }
}
