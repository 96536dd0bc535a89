/*
 * Loads its XAML layout only; tagged with ServicePageViewModel and exported through the
 * InheritedExport on its BasePage base.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;
/// <summary>
/// Interaction logic for ServicePage.xaml
/// </summary>
[PageViewModel(typeof(ServicePageViewModel))]
public partial class ServicePage : BasePage
{
    public ServicePage()
    {
        InitializeComponent();
    }
}
