/*
 * A modal holding an entered code. Each assignment to Code re-runs Validate, and the modal's own
 * button command closes it without recording any dialog result.
 */
using CyvaTro.Lite.ViewModel.Core;
using System.Windows.Input;

namespace CyvaTro.Lite.ViewModel.Modals
{
    public class RegistrationCodeModalViewModel : ModalViewModel
    {
        private string _code;
        private ICommand _buttonClickedCommand;

        public RegistrationCodeModalViewModel()
        {

        }

        public string Code
        {
            get => _code;
            set
            {
                SetProperty(ref _code, value);
                Validate();
            }
        }

        /// <summary>
        /// The command takes no button parameter, so it has the same effect whichever button
        /// invokes it.
        /// </summary>
        public ICommand ButtonClickedCommand
        {
            get
            {
                return _buttonClickedCommand ?? (_buttonClickedCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(() =>
                {
                    Close();
                }));
            }
        }
    }
}
