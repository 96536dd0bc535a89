/*
 * View shell whose XAML holds the layout; the PageViewModel attribute names
 * PrintingFailedPageViewModel, and deriving from BasePage makes it a MEF export.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Views.Pages.Controls;

namespace CyvaTro.Lite.Views.Pages
{
    /// <summary>
    /// Interaction logic for PrintingFailedPage.xaml
    /// </summary>
    [PageViewModel(typeof(PrintingFailedPageViewModel))]
    public partial class PrintingFailedPage : BasePage
    {
        public PrintingFailedPage()
        {
            InitializeComponent();
        }
    }
}
