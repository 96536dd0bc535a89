/*
 * Holds the URL and access token for a web-content dialog and exposes Loaded, Navigated and
 * Navigating commands. The navigation commands pass their parameter to actions the owner assigns,
 * while Loaded does nothing.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Windows.Input;

namespace CyvaTro.UI.ViewModel
{
    public class WebDialogViewModel : ViewModelBase
    {
        private string _accessToken;

        public WebDialogViewModel()
        {
        }

        public string AccessToken
        {
            get
            {
                return _accessToken;
            }
            set
            {
                if (SetProperty(ref _accessToken, value))
                {
                    OnPropertyChanged("AccessToken");
                }
            }
        }

        public string Url { get; set; }

        public ICommand LoadedCommand => new RelayCommand(OnLoaded);

        private void OnLoaded() { }

        /// <summary>
        /// A new command is built on every read, using whatever delegate Navigated holds at that
        /// moment. It must be assigned before the view reads this property.
        /// </summary>
        public ICommand NavigatedCommand => new RelayCommand<object>(Navigated);

        public Action<object> Navigated { get; set; }

        /// <summary>
        /// Follows the same rule as NavigatedCommand, for the Navigating delegate.
        /// </summary>
        public ICommand NavigatingCommand => new RelayCommand<object>(Navigating);
        
        public Action<object> Navigating { get; set; }
    }
}
