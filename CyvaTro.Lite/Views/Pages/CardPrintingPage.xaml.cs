using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Card printing page: shown while the cards print.
/// </summary>
[PageViewModel(typeof(CardPrintingPageViewModel))]
public partial class CardPrintingPage : BasePage
{
    public CardPrintingPage()
    {
        InitializeComponent();
    }
}
