/*
 * Loads its XAML layout; tagged with UserEmailPageViewModel and exported through BasePage's
 * InheritedExport.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;
[PageViewModel(typeof(UserEmailPageViewModel))]
public partial class UserEmailPage : BasePage
{
    public UserEmailPage()
    {
        InitializeComponent();
    }
}
