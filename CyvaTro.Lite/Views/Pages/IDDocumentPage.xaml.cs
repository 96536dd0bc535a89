/*
 * A page view whose code only loads its XAML; the PageViewModel attribute names
 * IDDocumentPageViewModel as its view model.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Interaction logic for IDDocumentPage.xaml
/// </summary>
[PageViewModel(typeof(IDDocumentPageViewModel))]
public partial class IDDocumentPage : BasePage
{
    public IDDocumentPage()
    {
        InitializeComponent();
    }
}
