/*
 * Holds the main window's state for binding: the page being shown, the modal window, the page
 * transition settings and the window chrome (style, state and resize mode). The constructor calls
 * Initialize, which starts in borderless maximized mode with a splash page. ImportMEF runs the
 * base import and then switches to a bordered window only when the imported administration
 * settings set FullScreen to false. KeyPressedCommand sends F5, F6, F7 and F9 to shortcut methods
 * and adds every other key to a list shared with KeyUpCommand, which clears it. Two template
 * selectors choose the view for the active page, one by page type and one by
 * ComponentViewModel.IsScaled.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Models;
using CyvaTro.Lite.Models.Messages;
using CyvaTro.Lite.Models.Settings;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.ViewModel.Modals.Controls;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.Views.Shared.Content;
using CyvaTro.Models;
using CyvaTro.UI.Services;

namespace CyvaTro.Lite.ViewModel
{
    /// <summary>
    /// NonShared creation policy means MEF builds a new instance for each import of this type.
    /// </summary>
    [Export(typeof(MainWindowViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class MainWindowViewModel : PageViewModel
    {
        #region Import 
        [Import]
        public IApiService ApiService { get; set; }
        [Import]
        public IApiPortalService ApiPortalService { get; set; }

        [Import]
        public IAppStore AppStore { get; set; }

        [Import]
        public PowerService PowerService { get; set; }

        [Import]
        public DeveloperSettings DeveloperSettings { get; set; }

        [Import]
        public AdministrationSettings AdministrationSettings { get; set; }

        [Import]
        public RestartService RestartService { get; set; } 

        #endregion

        #region Propeties
        /// <summary>
        /// Pages keyed by type name. Dispose requires an entry under nameof(ServicePageViewModel)
        /// holding a ServicePageViewModel, or it throws.
        /// </summary>
        public IDictionary<string, PageViewModel> PageViewModelCollection { get; set; } = new Dictionary<string, PageViewModel>();
        #endregion

        #region Constructors
        /// <summary>
        /// None of the work in Initialize uses imported properties, which MEF only sets on an
        /// instance after it has been constructed.
        /// </summary>
        public MainWindowViewModel() : base()
        {
            Initialize();
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// The null checks keep any existing page or modal, so calling Initialize again does not
        /// replace them.
        /// </summary>
        public override void Initialize()
        {
            SetMaximizedScreen();

            TransitionType = TransitionType.Horizontal;

            //Initalisation Of ActiveViewModel Happens Here.
            if (ActiveViewModel == null)
            {
                ActiveViewModel = new SplashScreenPageViewModel();
            }

            if (ModalWindow == null)
            {
                ModalWindow = new ModalWindowViewModel();
            }
        }

        /// <summary>
        /// The comparison is against false rather than a negation, so missing settings give null,
        /// the test fails, and the window goes maximized.
        /// </summary>
        public override void ImportMEF()
        {
            base.ImportMEF();

            if (AdministrationSettings?.FullScreen == false)
            {
                SetNormalScreen();
            }
            else
            {
                SetMaximizedScreen();
            }
        }

        /// <summary>
        /// Every workflow step control on the service page is disposed first, and then every page
        /// in the collection, including the service page itself.
        /// </summary>
        public override void Dispose()
        {
            // dispose steps
            foreach (var step in ((ServicePageViewModel)PageViewModelCollection[nameof(ServicePageViewModel)]).Workflow.Steps)
            {
                step.Control.Dispose();
            }

            foreach (var item in PageViewModelCollection)
            {
                item.Value.Dispose();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The page shown in the main content area. MainWindowViewModelTemplateSelector picks its
        /// view.
        /// </summary>
        public PageViewModel ActiveViewModel
        {
            get { return _activeViewModel; }
            set { SetProperty(ref _activeViewModel, value); }
        }
        private PageViewModel _activeViewModel;


        public ModalWindowViewModel ModalWindow
        {
            get { return _modalWindow; }
            set { SetProperty(ref _modalWindow, value); }
        }
        private ModalWindowViewModel _modalWindow;


        public TransitionType TransitionType
        {
            get { return _transitionType; }
            set { SetProperty(ref _transitionType, value); }
        }
        private TransitionType _transitionType;


        public TransitionDirection TransitionDirection
        {
            get { return _transitionDirection; }
            set { SetProperty(ref _transitionDirection, value); }
        }
        private TransitionDirection _transitionDirection;


        /// <summary>
        /// WindowStyle, WindowState and ResizeMode are always set together by SetMaximizedScreen or
        /// SetNormalScreen. ToggleScreenMode reads only WindowStyle to tell which mode is active.
        /// </summary>
        public WindowStyle WindowStyle
        {
            get { return _windowStyle; }
            set { SetProperty(ref _windowStyle, value); }
        }
        private WindowStyle _windowStyle;


        public WindowState WindowState
        {
            get { return _windowState; }
            set { SetProperty(ref _windowState, value); }
        }
        private WindowState _windowState;

        public ResizeMode ResizeMode
        {
            get { return _resizeMode; }
            set { SetProperty(ref _resizeMode, value); }
        }
        private ResizeMode _resizeMode;

        /// <summary>
        /// Static, so all instances share it. It is keyed by page type name, and every non-splash
        /// page that gets shown must have an entry or the template lookup throws.
        /// </summary>
        public static IDictionary<string, DataTemplate> PageDataTemplateCollection { get; set; } 
            = new Dictionary<string, DataTemplate>();
        #endregion

        #region Commands

        /// <summary>
        /// The command is created on first access and reused afterwards. F5 through F9 are handled
        /// here and are never added to the key list.
        /// </summary>
        public ICommand KeyPressedCommand
        {
            get { return _keyPressedCommand ?? (_keyPressedCommand = new RelayCommand<KeyEventArgs>(async (e) =>
            {
                if (e.Key == Key.F5)
                {
                    F5Command();
                }
                else if (e.Key == Key.F6)
                {
                    F6Command();
                }
                else if (e.Key == Key.F7)
                {
                    await F7Command();
                }
                else if (e.Key == Key.F9)
                {
                    await F9Command();
                }
                else
                {
                    // The list holds every key pressed since the last key-up. A key pressed again
                    // before a key-up is added again, so the list can hold duplicates.
                    _keys.Add(e.Key);

                    // WPF reports Key.System when Alt is part of the press. That key is recorded
                    // in the list but does not trigger a message by itself.
                    if (e.Key != Key.System)
                    {
                        // The message carries the list object itself, not a copy, so receivers
                        // that keep it will see later additions and clears.
                        WeakReferenceMessenger.Default.Send(new KeyPressedMessage(_keys));
                    }
                }
            }));

            }
        }
        private ICommand _keyPressedCommand = null;
        /// <summary>
        /// Shared by the press and release commands, and only those two touch it.
        /// </summary>
        private readonly List<Key> _keys = new List<Key>();

        /// <summary>
        /// Any key release clears the whole list. Releasing one key of a held combination therefore
        /// forgets the others as well.
        /// </summary>
        public ICommand KeyUpCommand
        {
            get { return _keyUpCommand ?? (_keyUpCommand = new RelayCommand<KeyEventArgs>((e) =>
            {
                _keys.Clear();
            })); }
        }
        private ICommand _keyUpCommand = null;
        #endregion

        #region Methods

        public void F5Command()
        {
            ToggleScreenMode();
        }

        /// <summary>
        /// Enters demo mode with the default pre-enrollment data and goes to the service page
        /// without calling the API.
        /// </summary>
        public void F6Command()
        {
            AppStore.IsDemoMode = true;
            AppStore.PreEnrollmentDataSummary = PreEnrollmentDataService.GetDefaultRoll();
            AppNavigationService.Navigate(nameof(ServicePageViewModel));
        }

        /// <summary>
        /// Validates the developer test barcode and date of birth against the portal API.
        /// Navigation happens only when a summary comes back; a null result leaves the current page
        /// in place.
        /// </summary>
        public async Task F7Command()
        {
            // validate test code
            var preEnrollmentDataSummary = await ApiPortalService.ValidateRegistrationCode(DeveloperSettings.TestBarcode, DeveloperSettings.TestDOB);
            if (preEnrollmentDataSummary is not null)
            {
                 AppStore.PreEnrollmentDataSummary = preEnrollmentDataSummary;
                 AppNavigationService.Navigate(nameof(ServicePageViewModel));
            }
        }

        /// <summary>
        /// Asks RestartService to restart the application.
        /// </summary>
        public async Task F9Command()
        {
            // Terminate / Restart The app
            RestartService.RestartApplication();
        }

        /// <summary>
        /// A style of None means maximized mode is active, so the toggle switches to normal; any
        /// other style switches to maximized.
        /// </summary>
        public void ToggleScreenMode()
        {
            if (WindowStyle == WindowStyle.None)
            {
                SetNormalScreen();
            }
            else
            {
                SetMaximizedScreen();
            }
        }

        /// <summary>
        /// Borderless, maximized and not resizable.
        /// </summary>
        public void SetMaximizedScreen()
        {
            WindowStyle = WindowStyle.None;
            WindowState = WindowState.Maximized;
            ResizeMode = ResizeMode.NoResize;
        }

        /// <summary>
        /// Still maximized, but with a border and resizing allowed, so only the window chrome
        /// differs from maximized mode.
        /// </summary>
        public void SetNormalScreen()
        {
            WindowStyle = WindowStyle.SingleBorderWindow;
            WindowState = WindowState.Maximized;
            ResizeMode = ResizeMode.CanResize;
        }
        #endregion
    }

    /// <summary>
    /// Ignores both the item and the container and reads the static ComponentViewModel.IsScaled
    /// instead. A change to that flag shows up only when WPF asks for a template again.
    /// </summary>
    public class MainWindowViewModelScaledTemplateSelector : DataTemplateSelector
    {
        #region Public Properties
        public DataTemplate ScaledTemplate { get; set; }
        public DataTemplate RawTemplate { get; set; }
        #endregion

        #region Overridden Methods
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Return Scaled Template based on Result of the ActiveView is ComponentViewModel
            return ComponentViewModel.IsScaled ? ScaledTemplate : RawTemplate;
        }
        #endregion
    }


    public class MainWindowViewModelTemplateSelector : DataTemplateSelector
    {

        #region Public Properties
        public DataTemplate SplashScreenTemplate { get; set; }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// The splash check comes first, so a splash page gets SplashScreenTemplate even if it is
        /// also a PageViewModel. For other pages the lookup uses the runtime type name: a
        /// ServicePageViewModel is looked up under "ServicePageViewModel". Anything else falls back
        /// to the base selector, which returns null.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate dataTemplate;

            if (item is SplashScreenPageViewModel)
                dataTemplate = SplashScreenTemplate;
            else if (item is PageViewModel)
                dataTemplate = MainWindowViewModel.PageDataTemplateCollection[item.GetType().Name];
            else
                dataTemplate = base.SelectTemplate(item, container);

            return dataTemplate;
        }
        #endregion
    }
}
