/*
 * Offers a single action after a failed print: moving on to the shipping method page.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(PrintingFailedPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PrintingFailedPageViewModel : PageViewModel
    {
        private ICommand _NextClickedCommand;

        /// <summary>
        /// The command is created on first use, and the same instance is returned afterwards.
        /// </summary>
        public ICommand NextClickedCommand => _NextClickedCommand ?? (_NextClickedCommand = new RelayCommand(() =>
        {
            AppNavigationService.Navigate(nameof(ShippingMethodPageViewModel));
        }));
    }
}
