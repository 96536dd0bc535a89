/*
 * Builds its XAML content and nothing more; its attribute names RatingsPageViewModel, and
 * BasePage's InheritedExport exports it.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Interaction logic for RatingsPage.xaml
/// </summary>
[PageViewModel(typeof(RatingsPageViewModel))]
public partial class RatingsPage : BasePage
{
    public RatingsPage()
    {
        InitializeComponent();
    }
}
