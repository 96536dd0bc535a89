/*
 * View shell for the page tagged with RegistrationAuthenticationPageViewModel; it only loads its
 * XAML layout and is exported through BasePage's InheritedExport attribute.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Interaction logic for RegistrationAuthenticationPage.xaml
/// </summary>
[PageViewModel(typeof(RegistrationAuthenticationPageViewModel))]
public partial class RegistrationAuthenticationPage : BasePage
{
    public RegistrationAuthenticationPage()
    {
        InitializeComponent();
    }
}
