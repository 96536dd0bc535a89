using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Card layout page: asks to load the ordered card in the printer.
/// </summary>
[PageViewModel(typeof(CardLayoutPageViewModel))]
public partial class CardLayoutPage : BasePage
{
    public CardLayoutPage()
    {
        InitializeComponent();
    }
}
