/*
 * Loads its XAML layout and has no other logic; the PageViewModel attribute names
 * RegistrationCodePageViewModel, and BasePage supplies the export.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Interaction logic for RegistrationCodePage.xaml
/// </summary>
[PageViewModel(typeof(RegistrationCodePageViewModel))]
public partial class RegistrationCodePage : BasePage
{
    public RegistrationCodePage()
    {
        InitializeComponent();
    }
}
