/*
 * Code-behind that only builds its XAML content; the attribute names QRScanPageViewModel, and
 * BasePage supplies the MEF export.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Interaction logic for QRScanPage.xaml
/// </summary>
[PageViewModel(typeof(QRScanPageViewModel))]
public partial class QRScanPage : BasePage
{
    public QRScanPage()
    {
        InitializeComponent();
    }
}
