using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages;

/// <summary>
/// Page to indicate the transaction is complete.
/// </summary>
[PageViewModel(typeof(ThankYouPageViewModel))]
public partial class ThankYouPage : BasePage
{
    /// <summary>
    /// Loads the markup's elements so the completion page has its content.
    /// </summary>
    public ThankYouPage()
    {
        InitializeComponent();
    }
}
