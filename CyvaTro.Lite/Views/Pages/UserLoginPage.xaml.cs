/*
 * Partial code-behind that only loads its XAML layout, with a PageViewModel attribute naming
 * UserLoginPageViewModel.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// User login page.
/// </summary>
[PageViewModel(typeof(UserLoginPageViewModel))]
public partial class UserLoginPage
{
    public UserLoginPage()
    {
        InitializeComponent();
    }
}
