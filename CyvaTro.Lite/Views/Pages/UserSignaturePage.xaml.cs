/*
 * Code-behind that only loads its XAML layout; tagged with UserSignaturePageViewModel and exported
 * via BasePage.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;
[PageViewModel(typeof(UserSignaturePageViewModel))]
public partial class UserSignaturePage : BasePage
{
    public UserSignaturePage()
    {
        InitializeComponent();
    }
}
