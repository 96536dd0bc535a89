/*
 * Code-behind for the background removal settings page, exported as a UserControl named "Remove
 * Background Settings" with no creation policy attribute; MEF sets the internal ViewModel import,
 * which is kept as DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Photograph.Face.ViewModels;

namespace CyvaTro.Photograph.Face.Views;

/// <summary>
/// Interaction logic for RemoveBackgroundSettingsPage.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Remove Background Settings")]
public partial class RemoveBackgroundSettingsPage
{
    public RemoveBackgroundSettingsPage()
    {
        InitializeComponent();
    }

    [Import]
    internal RemoveBackgroundSettingsViewModel ViewModel
    {
        get => DataContext as RemoveBackgroundSettingsViewModel;
        set => DataContext = value;
    }
}
