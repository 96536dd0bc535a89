/*
 * Summary page holding fifteen named finger controls, exported as a non-shared UserControl with
 * its imported view model as DataContext. A click on a finger control runs the imported details
 * command with that finger's position, but only after the view model reports the fingers as
 * captured. Disposal releases every one of those controls before the base page.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CyvaTro.Fingerprint.ViewModel;
using CyvaTro.Fingerprint.Views.UserControls;
using CyvaTro.UI.Views.Pages;

namespace CyvaTro.Fingerprint.Views;

/// <summary>
/// Interaction logic for FingerprintSummaryPage.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Fingerprint Rolls")]
[PartCreationPolicy(CreationPolicy.NonShared)]
public partial class FingerprintSummaryPage : BasePage
{
    public FingerprintSummaryPage()
    {
        InitializeComponent();
    }

    [Import]
    public FingerprintSummaryViewModel ViewModel
    {
        get => DataContext as FingerprintSummaryViewModel;
        set => DataContext = value;
    }
    public override string OptionsPage { get => "Fingerprint Display"; }
    public override bool ShowNavigation { get => true; }

    /// <summary>
    /// Command supplied by MEF under this contract name and executed with a finger position as its
    /// parameter.
    /// </summary>
    [Import("Show Fingerprint Details")] 
    public ICommand ShowFingerprintDetails { get; set; }

    private void FingerControl_Click(object sender, MouseButtonEventArgs e)
    {
        // Clicks from anything other than a FingerprintControl are ignored, because the position
        // is read from that control's view model.
        if (sender is not FingerprintControl fingerControl) return;

        // Before capture there are no details to show, so clicks do nothing.
        if (!ViewModel.AreFingersCaptured) return;

        ShowFingerprintDetails.Execute(fingerControl.ViewModel.FingerPosition);
    }

    public override void Dispose()
    {
        RightThumb.Dispose();
        RightIndex.Dispose();
        RightMiddle.Dispose();
        RightRing.Dispose();
        RightLittle.Dispose();
        LeftThumb.Dispose();
        LeftIndex.Dispose();
        LeftMiddle.Dispose();
        LeftRing.Dispose();
        LeftLittle.Dispose();
        PlainLeftFour.Dispose();
        PlainLeftThumb.Dispose();
        PlainRightThumb.Dispose();
        PlainRightFour.Dispose();
        PlainBothThumbs.Dispose();
        base.Dispose();
    }
}
