/*
 * Command exported as "Show Fingerprint Details" that is always executable. It activates the page
 * of that name through IPageActivation and passes the command parameter on as the finger position
 * for the page's view model.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Views;

namespace CyvaTro.Fingerprint.Commands
{
    [Export("Show Fingerprint Details", typeof(ICommand))]
    public class ShowFingerprintDetails : ICommand
    {
        private readonly IPageActivation _pageActivation;

        [ImportingConstructor]
        public ShowFingerprintDetails(IPageActivation pageActivation)
        {
            _pageActivation = pageActivation;
        }

        public bool CanExecute(object? parameter)
        {
            return true;
        }

        public event EventHandler? CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object? parameter)
        {
            // The unboxing cast throws when the parameter is null or is not a FingerPosition.
            FingerPosition fingerPosition = (FingerPosition)parameter;
            // The position is set only when the activation returns a FingerprintDetailsPage. Any
            // other result changes nothing.
            if (_pageActivation.Show("Fingerprint Details", null) is FingerprintDetailsPage page)
                page.ViewModel.FingerPosition = fingerPosition;
        }
    }
}
