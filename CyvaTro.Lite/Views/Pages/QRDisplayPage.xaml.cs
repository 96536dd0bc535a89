/*
 * Loads its XAML-defined layout and carries a PageViewModel attribute naming
 * QRDisplayPageViewModel; deriving from BasePage makes it a MEF export.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Interaction logic for QRDisplayPage.xaml
/// </summary>
[PageViewModel(typeof(QRDisplayPageViewModel))]
public partial class QRDisplayPage : BasePage
{
    public QRDisplayPage()
    {
        InitializeComponent();
    }
}
