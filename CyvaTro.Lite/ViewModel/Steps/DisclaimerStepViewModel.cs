/*
 * Drives a disclaimer step. Initialize picks which disclaimer asset path to show from the
 * pre-enrollment appointment type in the app store. The accept command toggles an observable
 * Accepted flag on the step state, and Validate returns that flag, so the step validates only
 * while it is accepted.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Concrete.Attributes;
using CyvaTro.Lite.ViewModel.Core;

namespace CyvaTro.Lite.ViewModel.Steps
{
    [ControlType(typeof(DisclaimerStepViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DisclaimerStepViewModel : ControlViewModel<DisclaimerControlParams, DisclaimerControlState>
    {
        private readonly IAppStore _appStore;
        private string _source;
        private ICommand _acceptClickedCommand;

        /// <summary>
        /// With this constructor _appStore stays null, so Initialize falls back to the general
        /// disclaimer.
        /// </summary>
        public DisclaimerStepViewModel()
        {
        }

        [ImportingConstructor]
        public DisclaimerStepViewModel(IAppStore appStore)
        {
            _appStore = appStore;
        }

        public override void Initialize()
        {
            // A null store or summary gives the general path, as does any type other than
            // "DepartmentalOrder".
            Source = _appStore?.PreEnrollmentDataSummary?.AppointmentTypeId == "DepartmentalOrder" 
                ? "/Assets/Disclaimers/DisclaimerDO" 
                : "/Assets/Disclaimers/Disclaimer";
        }

        public override bool Validate() => State.Accepted;

        public string Source
        {
            get => _source;
            set => SetProperty(ref _source, value);
        }

        public ICommand AcceptClickedCommand
        {
            // Created once on first access; it toggles, so a second click withdraws acceptance.
            get => _acceptClickedCommand ??= new RelayCommand(() => State.Accepted = !State.Accepted);
        }
    }

    public class DisclaimerControlParams 
    { 
        public string Title { get; set; } 
    }
    
    public class DisclaimerControlState : ObservableObject
    {
        private bool _accepted;

        public bool Accepted
        {
            get => _accepted;
            set => SetProperty(ref _accepted, value);
        }
    }
}
