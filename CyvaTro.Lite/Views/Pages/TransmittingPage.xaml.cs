/*
 * Only builds its XAML layout; the attribute names TransmittingPageViewModel, and deriving from
 * BasePage makes it a MEF export.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Interaction logic for TransmittingPage.xaml
/// </summary>
[PageViewModel(typeof(TransmittingPageViewModel))]
public partial class TransmittingPage : BasePage
{
    public TransmittingPage()
    {
        InitializeComponent();
    }
}
