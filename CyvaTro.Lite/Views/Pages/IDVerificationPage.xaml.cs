/*
 * A page view whose code only loads its XAML; the PageViewModel attribute names
 * IDVerificationPageViewModel as its view model.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Interaction logic for IDVerificationPage.xaml
/// </summary>
[PageViewModel(typeof(IDVerificationPageViewModel))]
public partial class IDVerificationPage : BasePage
{
    public IDVerificationPage()
    {
        InitializeComponent();
    }
}
