/*
 * Code-behind that only builds its XAML layout, tagged with PrintCopiesPageViewModel and exported
 * through the InheritedExport on BasePage.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Print copies page.
/// </summary>
[PageViewModel(typeof(PrintCopiesPageViewModel))]
public partial class PrintCopiesPage : BasePage
{
    public PrintCopiesPage()
    {
        InitializeComponent();
    }
}
