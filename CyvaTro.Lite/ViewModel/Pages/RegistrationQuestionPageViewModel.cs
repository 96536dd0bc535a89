/*
 * Routes a yes/no answer: a true choice navigates to the QR scanning page, and a false choice
 * navigates to the QR display page.
 */
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(RegistrationQuestionPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RegistrationQuestionPageViewModel : PageViewModel
    {
        #region Members

        private ICommand _choiceClickedCommand;

        #endregion

        #region Constructor

        public RegistrationQuestionPageViewModel()
        {

        }

        #endregion

        #region Commands

        /// <summary>
        /// The command is created once and cached. Its parameter arrives as a bool, where true
        /// means scan and false means display.
        /// </summary>
        public ICommand ChoiceClickedCommand => _choiceClickedCommand ?? (_choiceClickedCommand = new RelayCommand<bool>(choice =>
        {
            if (choice)
            {
                AppNavigationService.Navigate(nameof(QRScanPageViewModel));
            }
            else
            {
                AppNavigationService.Navigate(nameof(QRDisplayPageViewModel));
            }
        }));

        #endregion
    }
}
