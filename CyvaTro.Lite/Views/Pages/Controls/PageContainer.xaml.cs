/*
 * Provides the shared page frame. Its dependency properties choose which parts show (status, exit,
 * help, logo, logout, title, loading) and hold the header texts and the four peripheral indicator
 * values. On Loaded it pulls in its MEF imports and fills the machine identification, service type
 * and applicant name from the app store. When ShowStatus is true it also decides whether the
 * printer indicator shows and refreshes the indicators once. The commands restart navigation, open
 * and close help, log out, restart the application or open the logout menu. Any exception during
 * loading is swallowed, leaving the defaults in place.
 */
using System.Windows.Input;
using System.ComponentModel.Composition;
using CyvaTro.UI;
using CyvaTro.Lite.Services;
using CyvaTro.UI.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Views.Shared.Content;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Contracts.Enums;
using Environment = System.Environment;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Input;
using System.Linq;

namespace CyvaTro.Lite.Views.Pages.Controls
{
    /// <summary>
    /// Interaction logic for PageContainer.xaml
    /// </summary>
    public partial class PageContainer : UserControl
    {
        #region Commands

        /// <summary>
        /// Calls AppNavigationService.Restart. RestartClickedCommand, by contrast, goes through
        /// RestartService. Like the other commands here, it is created on first access and then
        /// reused.
        /// </summary>
        public ICommand ExitClickedCommand
        {
            get { return _exitClickedCommand ?? (_exitClickedCommand = new RelayCommand(() =>
            {
                AppNavigationService.Restart();
            })); }
        }
        private ICommand _exitClickedCommand = null;

        /// <summary>
        /// Help opens by setting HelpVisible, and HelpClosedCommand is the only command here that
        /// clears it.
        /// </summary>
        public ICommand HelpClickedCommand
        {
            get { return _helpClickedCommand ?? (_helpClickedCommand = new RelayCommand(() =>
            {
                HelpVisible = true;
            })); }
        }
        private ICommand _helpClickedCommand = null;

        public ICommand HelpClosedCommand
        {
            get { return _helpClosedCommand ?? (_helpClosedCommand = new RelayCommand(() =>
            {
                HelpVisible = false;
            })); }
        }
        private ICommand _helpClosedCommand = null;

        /// <summary>
        /// Uses the imported LogoutService, so it depends on the import in the Loaded handler
        /// having succeeded.
        /// </summary>
        public ICommand LogoutClickedCommand
        {
            get { return _logoutClickedCommand ?? (_logoutClickedCommand = new RelayCommand(() =>
            {
                LogoutService.Logout();
            })); }
        }
        private ICommand _logoutClickedCommand = null;

        public ICommand RestartClickedCommand
        {
            get { return _restartClickedCommand ?? (_restartClickedCommand = new RelayCommand(() =>
            {
                RestartService.RestartApplication();
            })); }
        }
        private ICommand _restartClickedCommand = null;

        /// <summary>
        /// Only shows the logout menu; nothing in this class sets ShowLogoutMenu back to false.
        /// </summary>
        public ICommand SettingsClickedCommand
        {
            get { return _settingsClickedCommand ?? (_settingsClickedCommand = new RelayCommand(() =>
            {
                ShowLogoutMenu = true;
            })); }
        }
        private ICommand _settingsClickedCommand = null;
        #endregion

        #region Dependency Properties

        public object HorizontalContent
        {
            get { return GetValue(HorizontalContentProperty); }
            set { SetValue(HorizontalContentProperty, value); }
        }
        public static readonly DependencyProperty HorizontalContentProperty =
            DependencyProperty.Register("HorizontalContent", typeof(object), typeof(PageContainer));

        /// <summary>
        /// Defaults to false and is read only once, in the Loaded handler, so setting it later does
        /// not trigger a status refresh.
        /// </summary>
        public bool ShowStatus
        {
            get { return (bool)GetValue(ShowStatusProperty); }
            set { SetValue(ShowStatusProperty, value); }
        }
        public static readonly DependencyProperty ShowStatusProperty =
            DependencyProperty.Register("ShowStatus", typeof(bool), typeof(PageContainer), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to true, as do ShowHelp, ShowLogo and ShowLogout, so those parts show unless a
        /// page turns them off.
        /// </summary>
        public bool ShowExit
        {
            get { return (bool)GetValue(ShowExitProperty); }
            set { SetValue(ShowExitProperty, value); }
        }
        public static readonly DependencyProperty ShowExitProperty =
            DependencyProperty.Register("ShowExit", typeof(bool), typeof(PageContainer), new PropertyMetadata(true));

        public bool ShowHelp
        {
            get { return (bool)GetValue(ShowHelpProperty); }
            set { SetValue(ShowHelpProperty, value); }
        }
        public static readonly DependencyProperty ShowHelpProperty =
            DependencyProperty.Register("ShowHelp", typeof(bool), typeof(PageContainer), new PropertyMetadata(true));

        public bool ShowLogo
        {
            get { return (bool)GetValue(ShowLogoProperty); }
            set { SetValue(ShowLogoProperty, value); }
        }
        public static readonly DependencyProperty ShowLogoProperty =
            DependencyProperty.Register("ShowLogo", typeof(bool), typeof(PageContainer), new PropertyMetadata(true));

        public bool HelpVisible
        {
            get { return (bool)GetValue(HelpVisibleProperty); }
            set { SetValue(HelpVisibleProperty, value); }
        }
        public static readonly DependencyProperty HelpVisibleProperty =
            DependencyProperty.Register("HelpVisible", typeof(bool), typeof(PageContainer), new PropertyMetadata(false));

        public bool ModalVisible
        {
            get { return (bool)GetValue(ModalVisibleProperty); }
            set { SetValue(ModalVisibleProperty, value); }
        }
        public static readonly DependencyProperty ModalVisibleProperty =
            DependencyProperty.Register("ModalVisible", typeof(bool), typeof(PageContainer), new PropertyMetadata(false));

        public BaseViewModel ModalViewModel
        {
            get { return (BaseViewModel)GetValue(ModalViewModelProperty); }
            set { SetValue(ModalViewModelProperty, value); }
        }
        public static readonly DependencyProperty ModalViewModelProperty =
            DependencyProperty.Register("ModalViewModel", typeof(BaseViewModel), typeof(PageContainer));

        /// <summary>
        /// All four indicators default to Error. They change only when UpdateStatusIndicators
        /// copies real values, so with ShowStatus false they stay Error.
        /// </summary>
        public IndicatorStatus InternetStatus
        {
            get { return (IndicatorStatus)GetValue(InternetStatusProperty); }
            set { SetValue(InternetStatusProperty, value); }
        }
        public static readonly DependencyProperty InternetStatusProperty =
            DependencyProperty.Register("InternetStatus", typeof(IndicatorStatus), typeof(PageContainer), new PropertyMetadata(IndicatorStatus.Error));

        public IndicatorStatus CameraStatus
        {
            get { return (IndicatorStatus)GetValue(CameraStatusProperty); }
            set { SetValue(CameraStatusProperty, value); }
        }
        public static readonly DependencyProperty CameraStatusProperty =
            DependencyProperty.Register("CameraStatus", typeof(IndicatorStatus), typeof(PageContainer), new PropertyMetadata(IndicatorStatus.Error));

        public IndicatorStatus ScannerStatus
        {
            get { return (IndicatorStatus)GetValue(ScannerStatusProperty); }
            set { SetValue(ScannerStatusProperty, value); }
        }
        public static readonly DependencyProperty ScannerStatusProperty =
            DependencyProperty.Register("ScannerStatus", typeof(IndicatorStatus), typeof(PageContainer), new PropertyMetadata(IndicatorStatus.Error));

        public IndicatorStatus PrinterStatus
        {
            get { return (IndicatorStatus)GetValue(PrinterStatusProperty); }
            set { SetValue(PrinterStatusProperty, value); }
        }
        public static readonly DependencyProperty PrinterStatusProperty =
            DependencyProperty.Register("PrinterStatus", typeof(IndicatorStatus), typeof(PageContainer), new PropertyMetadata(IndicatorStatus.Error));

        /// <summary>
        /// Defaults to false and is set during loading from the store's device capabilities.
        /// </summary>
        public bool ShowPrinter
        {
            get { return (bool)GetValue(ShowPrinterProperty); }
            set { SetValue(ShowPrinterProperty, value); }
        }
        public static readonly DependencyProperty ShowPrinterProperty =
            DependencyProperty.Register("ShowPrinter", typeof(bool), typeof(PageContainer), new PropertyMetadata(false));

        /// <summary>
        /// The default is the machine name, read once when the property is registered.
        /// UpdateIdentificationInfo replaces it on load.
        /// </summary>
        public string IdentificationInfo
        {
            get { return (string)GetValue(IdentificationInfoProperty); }
            set { SetValue(IdentificationInfoProperty, value); }
        }
        public static readonly DependencyProperty IdentificationInfoProperty =
            DependencyProperty.Register("IdentificationInfo", typeof(string), typeof(PageContainer), new PropertyMetadata(Environment.MachineName));

        /// <summary>
        /// Stays unset until a page loads while a service has been started.
        /// </summary>
        public string ServiceType
        {
            get { return (string)GetValue(ServiceTypeProperty); }
            set { SetValue(ServiceTypeProperty, value); }
        }
        public static readonly DependencyProperty ServiceTypeProperty =
            DependencyProperty.Register("ServiceType", typeof(string), typeof(PageContainer));

        public string ApplicantName
        {
            get { return (string)GetValue(ApplicantNameProperty); }
            set { SetValue(ApplicantNameProperty, value); }
        }
        public static readonly DependencyProperty ApplicantNameProperty =
            DependencyProperty.Register("ApplicantName", typeof(string), typeof(PageContainer));

        public bool ShowLogout
        {
            get { return (bool)GetValue(ShowLogoutProperty); }
            set { SetValue(ShowLogoutProperty, value); }
        }
        public static readonly DependencyProperty ShowLogoutProperty =
            DependencyProperty.Register("ShowLogout", typeof(bool), typeof(PageContainer), new PropertyMetadata(true));

        public bool ShowLoading
        {
            get { return (bool)GetValue(ShowLoadingProperty); }
            set { SetValue(ShowLoadingProperty, value); }
        }
        public static readonly DependencyProperty ShowLoadingProperty =
            DependencyProperty.Register("ShowLoading", typeof(bool), typeof(PageContainer), new PropertyMetadata(false));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(PageContainer));

        public bool ShowTitle
        {
            get { return (bool)GetValue(ShowTitleProperty); }
            set { SetValue(ShowTitleProperty, value); }
        }
        public static readonly DependencyProperty ShowTitleProperty =
            DependencyProperty.Register("ShowTitle", typeof(bool), typeof(PageContainer), new PropertyMetadata(false));

        public bool ShowLogoutMenu
        {
            get { return (bool)GetValue(ShowLogoutMenuProperty); }
            set { SetValue(ShowLogoutMenuProperty, value); }
        }
        public static readonly DependencyProperty ShowLogoutMenuProperty =
            DependencyProperty.Register("ShowLogoutMenu", typeof(bool), typeof(PageContainer), new PropertyMetadata(false));

        #endregion

        /// <summary>
        /// WPF can raise Loaded more than once when the control re-enters the visual tree, and each
        /// time the imports and header values are refreshed again.
        /// </summary>
        public PageContainer()
        {
            InitializeComponent();

            this.Loaded += PageContainer_Loaded;
            this.Unloaded += PageContainer_Unloaded;
        }

        /// <summary>
        /// An async void handler. The awaited status refresh sits inside the try, so its failures
        /// are swallowed too.
        /// </summary>
        private async void PageContainer_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // With a null container nothing is imported, and the later steps rely on their
                // null checks or on the catch below.
                MEF.Container?.SatisfyImportsOnce(this);

                UpdateIdentificationInfo();
                UpdateServiceType();
                UpdateApplicantName();

                if (ShowStatus == true)
                {
                    // A null capabilities list counts as no printer. A list that contains
                    // DeviceServices.Printer shows the printer indicator.
                    ShowPrinter = AppStore.Capabilities?.Contains(DeviceServices.Printer) ?? false;
                    await UpdateStatusIndicators();
                }
            }
            catch { }
        }

        private void PageContainer_Unloaded(object sender, RoutedEventArgs e)
        {

        }

        [Import]
        public PeripheralStatusService PeripheralStatusService { get; set; }

        [Import]
        private IAppStore AppStore { get; set; }
        [Import]
        private ILogoutService LogoutService { get; set; }
        [Import]
        private RestartService RestartService { get; set; }

        /// <summary>
        /// Waits for the service to finish its refresh before copying the scanner, printer, camera
        /// and internet values, so the copies reflect that refresh.
        /// </summary>
        public async Task UpdateStatusIndicators()
        {
            await PeripheralStatusService.UpdateStatusIndicatorsAsync();
            ScannerStatus = PeripheralStatusService.ScannerStatus;
            PrinterStatus = PeripheralStatusService.PrinterStatus;
            CameraStatus = PeripheralStatusService.CameraStatus;
            InternetStatus = PeripheralStatusService.InternetStatus;
        }

        private void UpdateIdentificationInfo()
        {
            // Produces "<machine name> - <version>" from IdentificationService, replacing the
            // registration-time default.
            IdentificationInfo = IdentificationService.GetMachineName() + " - " + IdentificationService.GetVersionNumber();
        }

        private void UpdateServiceType()
        {
            // A missing store or service store counts as not started, and ServiceType then keeps
            // its previous value.
            if (AppStore?.ServiceStore?.ServiceStarted ?? false)
            {
                ServiceType = AppStore?.ServiceStore?.TransactionType;
            }
        }

        private void UpdateApplicantName()
        {
            // Updates only when a full name exists. The displayed text comes from GetApplicantName
            // rather than from FullName directly.
            if (!string.IsNullOrEmpty(AppStore?.PreEnrollmentDataSummary?.Name?.FullName))
            {
                ApplicantName = AppStore.PreEnrollmentDataSummary?.GetApplicantName();
            }
        }
    }
}
