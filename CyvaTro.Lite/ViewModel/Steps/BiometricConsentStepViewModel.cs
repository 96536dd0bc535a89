/*
 * Runs the biometric consent step. Initialize fills BioConsentContent by formatting a markdown
 * disclaimer file with an optional third-party disclaimer built from the stored pre-enrollment
 * summary. AcceptClickedCommand flips Accepted1 or Accepted2 in the state, and Validate passes
 * only when both are set.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Concrete.Attributes;
using CyvaTro.Lite.Helpers;
using CyvaTro.Lite.Properties;
using CyvaTro.Lite.ViewModel.Core;

namespace CyvaTro.Lite.ViewModel.Steps
{
    [ControlType(typeof(BiometricConsentStepViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class BiometricConsentStepViewModel : ControlViewModel<BiometricConsentControlParams, BiometricConsentControlState>
    {
        #region Imports

        [Import]
        private IAppStore AppStore { get; set; }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// Needs AppStore to be imported and PreEnrollmentDataSummary to be set. The markdown text
        /// is used as a format string, so its {0} slot receives the third-party disclaimer, and any
        /// other unescaped braces make string.Format throw.
        /// </summary>
        public override void Initialize()
        {
            var rawBioConsentContent = FileHelpers.ReadMarkdownFile(Resources.BiometricConsentStep_DisclaimerPath);
            var thirdPartyDisclaimer = GetThirdPartyDisclaimer();

            BioConsentContent = string.Format(rawBioConsentContent, thirdPartyDisclaimer);
        }

        public override bool Validate()
        {
            return State.Accepted1 && State.Accepted2;
        }
        #endregion

        #region Commands
        public ICommand AcceptClickedCommand
        {
            get
            {
                // The view passes "1" or "2". Each click flips that flag, so a second click
                // withdraws consent; any other value is ignored.
                return _acceptClickedCommand ?? (_acceptClickedCommand = new RelayCommand<string>((option) =>
                {
                    switch (option)
                    {
                        case "1":
                            State.Accepted1 = !State.Accepted1;
                            break;
                        case "2":
                            State.Accepted2 = !State.Accepted2;
                            break;
                    }
                }));
            }
        }
        private ICommand _acceptClickedCommand = null;
        #endregion

        #region Propeties
        public string BioConsentContent
        {
            get { return _bioConsentContent; }
            set { SetProperty(ref _bioConsentContent, value); }
        }
        private string _bioConsentContent;
        #endregion

        /// <summary>
        /// Returns empty when ThirdPartyAgency is null or empty, which leaves the {0} slot blank.
        /// Otherwise the resource text is formatted with the third-party agency and the processing
        /// agency.
        /// </summary>
        private string GetThirdPartyDisclaimer()
        {
            var thirdParty = AppStore.PreEnrollmentDataSummary.ThirdPartyAgency;
            var processingAgency = AppStore.PreEnrollmentDataSummary.ProcessingAgency;
            if (string.IsNullOrEmpty(thirdParty))
            {
                return string.Empty;
            }
            return string.Format(Resources.BiometricConsentStep_ThirdPartyDisclaimer, thirdParty, processingAgency);
        }
    }

    public class BiometricConsentControlParams
    {
        #region Public Properties
        public string Title { get; set; }
        #endregion
    }

    /// <summary>
    /// The state is observable so the two accept flags can update bound controls.
    /// </summary>
    public class BiometricConsentControlState : ObservableObject
    {
        #region Public Properties
        public bool Accepted1
        {
            get { return _accepted1; }
            set { SetProperty(ref _accepted1, value); }
        }
        public bool Accepted2
        {
            get { return _accepted2; }
            set { SetProperty(ref _accepted2, value); }
        }
        #endregion

        #region Private Properties
        private bool _accepted1;
        private bool _accepted2;
        #endregion
    }
}
