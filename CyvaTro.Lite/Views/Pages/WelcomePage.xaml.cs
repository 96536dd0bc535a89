/*
 * Builds its XAML layout and nothing else; tagged with WelcomePageViewModel and exported through
 * BasePage's InheritedExport.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Welcome page.
/// </summary>
[PageViewModel(typeof(WelcomePageViewModel))]
public partial class WelcomePage : BasePage
{
    public WelcomePage()
    {
        InitializeComponent();
    }
}
