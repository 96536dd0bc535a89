/*
 * Code-behind that loads its XAML layout; the PageViewModel attribute names
 * ShippingMethodPageViewModel.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;

namespace CyvaTro.Lite.Views.Pages;
[PageViewModel(typeof(ShippingMethodPageViewModel))]
public partial class ShippingMethodPage
{
    public ShippingMethodPage()
    {
        InitializeComponent();
    }
}
