/*
 * Holds one Message string that raises change notification when set. Nothing in this class assigns
 * it, and the class has no other state or behavior.
 */
using CyvaTro.Lite.ViewModel.Core;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(SplashScreenPageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SplashScreenPageViewModel : PageViewModel
    {
        #region Constructor

		public SplashScreenPageViewModel()
        {
        }

		#endregion

        #region Presentation Properties

        private string _message;
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        #endregion
    }
}
