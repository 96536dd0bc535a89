/*
 * Loads its XAML layout only; tagged with UserPhoneNumberPageViewModel and exported through
 * BasePage's InheritedExport.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;
[PageViewModel(typeof(UserPhoneNumberPageViewModel))]
public partial class UserPhoneNumberPage : BasePage
{
    public UserPhoneNumberPage()
    {
        InitializeComponent();
    }
}
