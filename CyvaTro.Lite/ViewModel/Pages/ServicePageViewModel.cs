/*
 * Runs a multi-step workflow built from the stored pre-enrollment summary. Initialize fills the
 * EFTS file, gets the workflow, subscribes to its events and activates the step flagged active.
 * GetNextStep and GetPreviousStep then move ActiveStep by position in the step list, disposing the
 * old step's control and initializing the new one. After each move or workflow update,
 * EnableNavigationButtons recomputes whether Next and Back are allowed and may advance
 * automatically. Moving past the last step goes to the transmitting page. With a GREENBIT scanner,
 * processor idle is disabled while the page lives and restored in Dispose.
 */
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Lite.Abstract.Core;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Concrete.Events;
using CyvaTro.Lite.Models;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.Views.Shared.Content;
using CyvaTro.Models;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;

namespace CyvaTro.Lite.ViewModel.Pages
{
    [Export(typeof(ServicePageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ServicePageViewModel : PageViewModel
    {
        #region Constructors

        public ServicePageViewModel()
        {
        }

        #endregion

        #region Imports

        [Import]
        public IEftsService EftsService { get; set; }

        [Import]
        public AdministrationSettings AdministrationSettings { get; set; }

        [Import]
        public IAppStore AppStore { get; set; }

        [Import]
        public IWorkflowService WorkflowService { get; set; }

        [Import]
        public PowerService PowerService { get; set; }

        #endregion

        public override void Initialize()
        {
            EftsService.PopulateEftsFile(AppStore.PreEnrollmentDataSummary);

            Workflow = WorkflowService.GetWorkflow(AppStore.PreEnrollmentDataSummary);

            Workflow.WorkflowUpdated += OnWorkflowUpdated;
            Workflow.RequestNavigate += Workflow_RequestNavigate;

            // Takes the single step flagged active. SingleOrDefault throws if more than one step
            // is flagged.
            ActiveStep = Workflow.Steps.SingleOrDefault(x => x.IsActive);

            ActiveStep.Control.Initialize();

            HelpContent = ActiveStep.Control.HelpContent;

            AppStore.ServiceStore.ServiceStarted = true;

            // Index 0 disables Back on the first shown step, whatever the step's own AllowBack
            // says.
            EnableNavigationButtons(0);

            // The scanner name is compared case-insensitively through ToUpper. A null setting
            // fails the comparison through the null-conditional operator.
            if (AdministrationSettings.CurrentScanner?.ToUpper() == "GREENBIT")
            {
                PowerService.DisableProcessorIdle(true);
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // The null-conditional calls let Dispose run even when no step was activated.
            ActiveStep?.Control?.Dispose();

            if (AdministrationSettings.CurrentScanner?.ToUpper() == "GREENBIT")
            {
                PowerService.DisableProcessorIdle(false);
            }
        }

        /// <summary>
        /// Navigation requested by the workflow calls the same methods as the buttons but bypasses
        /// the _transitioning check in OnNext and OnBack.
        /// </summary>
        private void Workflow_RequestNavigate(object sender, ServiceNavigationEventArgs e)
        {
            if (e.IsForward)
            {
                GetNextStep();
                return;
            }

            GetPreviousStep();
        }

        /// <summary>
        /// Steps are matched by Name to find the active step's position. Passing fromUpdate true
        /// lets a valid auto-next step advance by itself.
        /// </summary>
        private void OnWorkflowUpdated(object sender, EventArgs e)
        {
            // get the index of the active page
            int idx = Workflow.Steps.ToList().FindIndex(x => x.Name == ActiveStep.Name);

            EnableNavigationButtons(idx, true);
        }

        public IStepViewModel ActiveStep
        {
            get => _activeStep;
            set => SetProperty(ref _activeStep, value);
        }

        public IWorkflow Workflow
        {
            get => _workflow;
            set => SetProperty(ref _workflow, value);
        }

        public bool AllowBack
        {
            get => _allowBack;
            set => SetProperty(ref _allowBack, value);
        }

        public bool AllowNext
        {
            get => _allowNext;
            set => SetProperty(ref _allowNext, value);
        }

        public bool LastStep
        {
            get => _lastStep;
            set => SetProperty(ref _lastStep, value);
        }

        /// <summary>
        /// Casts the workflow to the typed interface, so an InvalidCastException results if it does
        /// not implement IWorkflow&lt;T&gt; for the requested T.
        /// </summary>
        public T GetState<T>()
        {
            return ((IWorkflow<T>)Workflow).ResultMap();
        }

        /// <summary>
        /// Next needs a valid step that does not auto-advance. Back needs a non-first index and the
        /// step's own permission, so idx 0 with the step's AllowBack true still gives false.
        /// Auto-advance happens only on workflow updates.
        /// </summary>
        private void EnableNavigationButtons(int idx = 0, bool fromUpdate = false)
        {
            AllowNext = ActiveStep.Control.Validate() && !ActiveStep.Control.AutoNext;
            AllowBack = idx > 0 && ActiveStep.Control.AllowBack;

            if (ActiveStep.Control.Validate() && ActiveStep.Control.AutoNext && fromUpdate)
            {
                GetNextStep();
            }
        }

        public void GetNextStep()
        {
            // Get the list of steps
            var steps = Workflow.Steps.ToList();

            // Get the index of the active page
            int idx = steps.FindIndex(x => x.Name == ActiveStep.Name);

            // With 4 steps, index 2 activates step 3. Index 3, the last step, navigates to the
            // transmitting page instead.
            if (idx < steps.Count - 1)
            {
                AppStore.ServiceStore.TransitionDirection = TransitionDirection.Next;

                // While this flag is set, OnNext and OnBack ignore clicks. The finally block
                // clears it even on failure.
                _transitioning = true;

                try
                {
                    ActiveStep.IsActive = false;

                    ActiveStep.Control.Dispose();

                    // Set the next step to be the active one
                    ActiveStep = steps[idx + 1];
                    ActiveStep.IsActive = true;
                    ActiveStep.Visited = true;

                    ActiveStep.Control.Initialize();

                    HelpContent = ActiveStep.Control.HelpContent;
                }
                catch
                {
                    // If disposing or initializing throws, a modal naming ActiveStep is shown and
                    // navigation restarts. By then ActiveStep may already be the new step.
                    AppNavigationService.ShowModal("There was an error starting the " + ActiveStep.Name + " step");

                    AppNavigationService.Restart();
                }
                finally
                {
                    _transitioning = false;
                }

            }
            else
            {
                // Go to TransmittingPage
                AppNavigationService.Navigate(nameof(TransmittingPageViewModel));
            }

            EnableNavigationButtons(idx + 1);
        }

        public void GetPreviousStep()
        {
            // Get the list of steps
            var steps = Workflow.Steps.ToList();

            // Get the index of the active page
            int idx = steps.FindIndex(x => x.Name == ActiveStep.Name);

            // On the first step, idx is 0, so only the button refresh runs, with -1, which keeps
            // Back disabled.
            if (idx > 0)
            {
                AppStore.ServiceStore.TransitionDirection = TransitionDirection.Back;

                ActiveStep.IsActive = false;

                ActiveStep.Control.Dispose();

                // Set the previous step to be the active one
                ActiveStep = steps[idx - 1];
                ActiveStep.IsActive = true;

                ActiveStep.Control.Initialize();

                HelpContent = ActiveStep.Control.HelpContent;
            }

            EnableNavigationButtons(idx - 1);
        }

        /// <summary>
        /// A new RelayCommand is built on every read of this property.
        /// </summary>
        public ICommand OnNext => new RelayCommand(() =>
        {
            if (_transitioning) return;

            GetNextStep();
        });

        public ICommand OnBack => new RelayCommand(() =>
        {
            if (_transitioning) return;

            GetPreviousStep();
        });

        public ICommand OnFinish => new RelayCommand(() =>
        {
            AppNavigationService.Navigate(nameof(WelcomePageViewModel));
        });

        public TransitionType TransitionType
        {
            get => _transitionType;
            set => SetProperty(ref _transitionType, value);
        }

        #region Members

        private IStepViewModel _activeStep;
        private IWorkflow _workflow;
        private bool _allowBack;
        private bool _allowNext;
        private bool _lastStep;
        private bool _transitioning;
        private TransitionType _transitionType;

        #endregion
    }
}
