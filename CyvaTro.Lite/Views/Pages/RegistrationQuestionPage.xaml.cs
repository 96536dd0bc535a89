/*
 * Code-behind that only loads its XAML layout; its attribute names
 * RegistrationQuestionPageViewModel, and inheriting BasePage makes it a MEF export.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Interaction logic for RegistrationQuestionPage.xaml
/// </summary>
[PageViewModel(typeof(RegistrationQuestionPageViewModel))]
public partial class RegistrationQuestionPage : BasePage
{
    public RegistrationQuestionPage()
    {
        InitializeComponent();
    }
}
