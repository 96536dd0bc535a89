/*
 * Annotations page exported through MEF as a UserControl under its page-name metadata, with a
 * fresh instance for each import. The imported view model becomes the DataContext. Finger clicks
 * raised by the hand control are passed on to that view model by position.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

using CyvaTro.Efts.Classes;
using CyvaTro.Fingerprint.ViewModel;
using CyvaTro.UI.Views.Pages;

namespace CyvaTro.Fingerprint.Views;

/// <summary>
/// Interaction logic for AnnotationsPage.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Annotations")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class AnnotationsPage : BasePage
{
    public AnnotationsPage()
    {
        InitializeComponent();
    }

    [Import]
    public AnnotationsViewModel ViewModel
    {
        get => DataContext as AnnotationsViewModel;
        set => DataContext = value;
    }

    /// <summary>
    /// Passes only the clicked position on, so what happens to the annotation is decided in the
    /// view model.
    /// </summary>
    private void HandControl_OnFingerClicked(object sender, FingerPositionEventArgs e)
    {
        ViewModel.FingerClicked(e.Position);
    }

    public override string OptionsPage { get => "Annotations"; }
    public override bool ShowNavigation { get => true; }
}
