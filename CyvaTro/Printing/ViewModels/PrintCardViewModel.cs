/*
 * Backs the fingerprint card print form by exposing a CardPrintSettings object as bindable
 * properties, most of which read and write that object directly and raise a change notification.
 * Layout choices come from CardTypes, a dictionary of the visible, filtered layouts keyed by card
 * name. Changing the front layout first saves the current state and then, when per-layout settings
 * are enabled, loads the stored entry for the new layout. Setting PrinterName refreshes trays and
 * paper sizes, looks up certified model settings and applies dithering and print defaults. The
 * constructor only stores dependencies, so Initialize must run before the view uses the
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing.Printing;
using System.Linq;
using System.Printing;
using CyvaTro.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Extensions;
using CyvaTro.ImageProcessing.Enums;
using CyvaTro.ImageProcessing.Models;
using CyvaTro.Models;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Enums;
using CyvaTro.Printing.Models;
using CyvaTro.UI;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Printing.ViewModels
{
    /// <summary>
    /// Print Card MEF View Model
    /// </summary>
    [Export(typeof(PrintCardViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    // ReSharper disable ClassTooBig
    public class PrintCardViewModel : ViewModelBase
    // ReSharper restore ClassTooBig
    {
        #region Feilds

        /// <summary>
        /// Nearly every bindable value lives here rather than in a field, so an edit takes effect
        /// on the settings object at once; Save writes it out.
        /// </summary>
        private readonly CardPrintSettings _cardPrintSettings;
        private readonly AdministrationSettings _administrationSettings;
        private readonly MitreSettings _mitreSettings;
        /// <summary>
        /// Used in two ways: to fetch model settings for a printer name in the PrinterName setter,
        /// and to filter installed printers by certification in GetInstalledPrinters.
        /// </summary>
        private readonly ICertifiedPrinterService _certifiedPrinterService;
        private readonly IPrintSettingsOverrideFactory _printSettingsOverrideFactory;
        private readonly ICardLayoutService _cardLayoutService;

        /// <summary>
        /// Assigned only by SetTOT; it stays null until a TOT has been applied.
        /// </summary>
        private IPrintSettingsOverride _printSettingsOverride;

        /// <summary>
        /// Null until the first assignment, and that null is what stops the FrontCardLayout setter
        /// from saving before any layout has been chosen.
        /// </summary>
        private ICardLayout _frontCardLayout;
        private bool _isCertifiedPrinter;
        private ObservableCollection<String> _installedPrinters;

        /// <summary>
        /// One collection instance is cleared and refilled by GetTrays, so a view bound to it sees
        /// the new trays without the property being replaced.
        /// </summary>
        private ObservableCollection<String> _printerTrays = new ObservableCollection<string>();
        /// <summary>
        /// Plain auto-property without change notification; its value is only read when
        /// PrintingOptions builds a snapshot.
        /// </summary>
        public int Copies { get; set; } = 1;
        /// <summary>
        /// Becomes true only when GetTrays finds at least one paper source for the current printer.
        /// </summary>
        private bool _showTrays = false;
        private string _selectedTray;
        private string _selectedPaperSize;
        private ObservableCollection<String> _printerPaperSizes = new ObservableCollection<string>();
        private bool _isPrintServer;
        /// <summary>
        /// Derived value, recomputed by UpdateShowEnhancement whenever IsCertifiedPrinter or
        /// IsPrintServer is set.
        /// </summary>
        private bool _showEnhancementOptions;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintCardViewModel"/> class.
        /// </summary>
        /// <param name="cardPrintSettings">Card print settings.</param>
        /// <param name="cardLayouts">Card layouts.</param>
        /// <param name="mitreSettings">Mitre settings.</param>
        /// <param name="certifiedPrinterService">Certified printer service.</param>
        /// <param name="administrationSettings">Administration settings.</param>
        /// <param name="printSettingsOverrideFactory">Print settings override factory.</param>
        /// <param name="cardLayoutService">Card layout service.</param>
        [ImportingConstructor]
        public PrintCardViewModel(
            CardPrintSettings cardPrintSettings,
            [ImportMany] IEnumerable<ICardLayout> cardLayouts,
            MitreSettings mitreSettings,
            ICertifiedPrinterService certifiedPrinterService,
            AdministrationSettings administrationSettings,
            IPrintSettingsOverrideFactory printSettingsOverrideFactory,
            ICardLayoutService cardLayoutService)
        {
            // Only stores dependencies; printers, layouts and trays are loaded later by
            // Initialize.
            _cardPrintSettings = cardPrintSettings;
            // Holds every imported layout; CardTypes applies the visibility and service filters
            // each time it is read.
            CardLayouts = cardLayouts;
            _mitreSettings = mitreSettings;
            _certifiedPrinterService = certifiedPrinterService;
            _administrationSettings = administrationSettings;
            _printSettingsOverrideFactory = printSettingsOverrideFactory;
            _cardLayoutService = cardLayoutService;
        }

        #endregion

        #region Properties

        // ReSharper disable CollectionNeverQueried.Local

        public IEnumerable<ICardLayout> CardLayouts { get; set; }

        // ReSharper restore CollectionNeverQueried.Local

        public CaptureProfile? CaptureProfile { get; set; }

        /// <summary>
        /// Gets or sets the front card layout.
        /// </summary>
        public ICardLayout FrontCardLayout
        {
            get { return _frontCardLayout; }
            set
            {
                // Save runs while the field still holds the outgoing layout, so the per-layout
                // entry it writes belongs to the old front layout, not the new one.
                if (_frontCardLayout != null )
                    Save();

                // The new value must be stored before SetLayoutDefaults, which matches the stored
                // per-layout entry against FrontCardLayout.CardName.
                SetProperty(ref _frontCardLayout, value);
                // When an entry exists this overwrites the back layout, printer, tray, paper size,
                // offsets, margins and print flags; otherwise the current values stay.
                SetLayoutDefaults();
            }
        }

        /// <summary>
        /// Gets or sets the back card layout.
        /// </summary>
        public ICardLayout BackCardLayout { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is certified printer.
        /// </summary>
        public bool IsCertifiedPrinter
        {
            get { return _isCertifiedPrinter; }
            set
            {
                SetProperty(ref _isCertifiedPrinter, value);
                // Keeps ShowEnhancementOptions in step, so a certified printer hides the
                // enhancement controls.
                UpdateShowEnhancement();
            }
        }

        /// <summary>
        /// Gets or sets the name of the printer.
        /// </summary>
        public string PrinterName
        {
            // No separate field: the selected printer is the DefaultPrinter value in the settings
            // object.
            get { return _cardPrintSettings.DefaultPrinter; }
            set
            {
                // Written first because GetTrays and GetSizes read PrinterName to query the driver
                // of the newly chosen printer.
                _cardPrintSettings.DefaultPrinter = value;

                // Tray and size lists are refreshed only when tray selection is allowed; otherwise
                // they keep their earlier contents.
                if (_administrationSettings.AllowTraySelect)
                {
                    GetTrays();
                    GetSizes();
                }

                DitheringSettings ditheringSettings = null;
                PrintSettings printSettings = null;

                // In certified-only mode, or for an empty name, no lookup happens:
                // IsCertifiedPrinter keeps its value and both settings stay null, so SetDefaults
                // keeps the current ones.
                if (!_mitreSettings.CertifiedPrintersOnly && !string.IsNullOrEmpty(value))
                {
                    var certifiedPrinterModelSettings = _certifiedPrinterService.GetCertifiedPrinter(value);
                    // A printer unknown to the service yields null here, making IsCertifiedPrinter
                    // false and, unless in print-server mode, showing the enhancement options.
                    IsCertifiedPrinter = certifiedPrinterModelSettings != null;

                    ditheringSettings = certifiedPrinterModelSettings?.DitheringSettings;
                    printSettings = certifiedPrinterModelSettings?.PrintSettings;

                    // These notifications are raised only in this branch; outside it the setter
                    // raises no PrinterName change of its own.
                    OnPropertyChanged(nameof(IsCertifiedPrinter));
                    OnPropertyChanged(nameof(PrinterName));
                }

                // Always runs: certified model settings replace the current ones, and null
                // arguments leave existing settings in place, creating empty ones only where none
                // exist.
                SetDefaults(ditheringSettings, printSettings);
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title
        {
            get { return "Print Fingerprint Cards"; }
        }

        public string EnrollmentType { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // Fills any imports still open on this instance; when no container is set the call is
            // skipped.
            MEF.Container?.SatisfyImportsOnce(this);

            // Goes through the setter: on the first call the field is null, so nothing is saved,
            // but SetLayoutDefaults may load a stored printer and so run the PrinterName setter. A
            // missing key yields a default pair whose Value is null.
            FrontCardLayout = CardTypes.FirstOrDefault(x => x.Key == _cardPrintSettings.FrontLayout).Value;
            if (FrontCardLayout != null)
                MEF.Container?.SatisfyImportsOnce(FrontCardLayout);

            // Comes from the global BackLayout key and replaces any back layout SetLayoutDefaults
            // chose from the per-layout entry.
            BackCardLayout = CardTypes.FirstOrDefault(x => x.Key == _cardPrintSettings.BackLayout).Value;
            if (BackCardLayout != null)
                MEF.Container?.SatisfyImportsOnce(BackCardLayout);

            // Only ever sets the flag to true; otherwise it keeps its current value until the
            // PrinterName setter below updates it.
            if (_mitreSettings.CertifiedPrintersOnly)
                IsCertifiedPrinter = _mitreSettings.CertifiedPrintersOnly;

            // Reassigning the current printer runs the setter, which loads trays, sizes,
            // certification and dithering and print defaults.
            PrinterName = _cardPrintSettings.DefaultPrinter;
            // Loaded last; in print-server mode GetInstalledPrinters may select the first
            // certified printer and run the PrinterName setter again.
            InstalledPrinters = new ObservableCollection<string>(GetInstalledPrinters());
        }

        public void SetTOT(string tot)
        {
            // The factory chooses an override for the given TOT, and the override then adjusts
            // this view model's settings; the layout service is initialized only after that.
            _printSettingsOverride = _printSettingsOverrideFactory.Create(tot);
            _printSettingsOverride.OverrideSettings(this);
            _cardLayoutService.Initialize();
        }

        public void Save()
        {
            // Reverse lookup by layout instance; when the layout is null or not among the filtered
            // CardTypes, Key is null and that null is stored.
            _cardPrintSettings.FrontLayout = CardTypes.FirstOrDefault(x => x.Value == FrontCardLayout).Key;
            _cardPrintSettings.BackLayout = CardTypes.FirstOrDefault(x => x.Value == BackCardLayout).Key;
            _cardPrintSettings.DefaultTray = SelectedTray;
            _cardPrintSettings.DefaultPaperSize = SelectedPaperSize;

            // Per-layout entries are kept only when layout settings are enabled and a front layout
            // is selected.
            if (_administrationSettings.LayoutSettingsEnabled && FrontCardLayout != null)
            {
                // Entries are matched by front layout card name, so each front layout has at most
                // one entry that this finds and updates.
                var existingCardPrintSettings =
                    _cardPrintSettings.LayoutSettings?.FirstOrDefault(x => x.FrontLayout == FrontCardLayout.CardName);

                if (existingCardPrintSettings == null)
                {
                    // A front layout seen for the first time gets a new entry added to the list.
                    existingCardPrintSettings = new CardLayoutPrintSettings();
                    _cardPrintSettings.LayoutSettings.Add(existingCardPrintSettings);
                }

                // Copies the key just found through CardTypes; since CardTypes is keyed by
                // CardName, this equals the name used in the match above when the layout was
                // found.
                existingCardPrintSettings.FrontLayout = _cardPrintSettings.FrontLayout;
                existingCardPrintSettings.BackLayout = _cardPrintSettings.BackLayout;
                existingCardPrintSettings.DefaultTray = SelectedTray;
                existingCardPrintSettings.DefaultPrinter = PrinterName;
                existingCardPrintSettings.DefaultPaperSize = SelectedPaperSize;
                existingCardPrintSettings.PrintOffsetX = PrintOffsetX;
                existingCardPrintSettings.PrintOffsetY = PrintOffsetY;
                existingCardPrintSettings.MarginLeft = MarginLeft;
                existingCardPrintSettings.MarginTop = MarginTop;
                existingCardPrintSettings.MarginRight = MarginRight;
                existingCardPrintSettings.MarginBottom = MarginBottom;
                existingCardPrintSettings.PrintBackground = PrintBackground;
                existingCardPrintSettings.PrintDemographics = PrintDemographics;
                existingCardPrintSettings.PrintName = PrintName;
                existingCardPrintSettings.PrintDate = PrintDate;
                existingCardPrintSettings.PrintSubjectSignature = PrintSubjectSignature;
                existingCardPrintSettings.PrintOfficialSignature = PrintOfficialSignature;
                existingCardPrintSettings.PrintReason = PrintReason;
            }

            // Writes the global values and every per-layout entry together.
            _cardPrintSettings.Save();
        }


        /// <summary>
        /// Ensures DitheringSettings and PrintSettings are never null afterwards, which the
        /// dithering, Buffer and background getters rely on since they dereference them directly.
        /// </summary>
        public void SetDefaults(DitheringSettings ditheringSettings = null, PrintSettings printSettings = null)
        {
            if (ditheringSettings != null)
            {
                _cardPrintSettings.DitheringSettings = ditheringSettings;
            }
            else
            {
                if (_cardPrintSettings.DitheringSettings == null)
                    _cardPrintSettings.DitheringSettings = new DitheringSettings();
            }

            if(printSettings != null)
            {
                _cardPrintSettings.PrintSettings = printSettings;
            }
            else
            {
                if (_cardPrintSettings.PrintSettings == null)
                    _cardPrintSettings.PrintSettings = new PrintSettings();
            }

            // Bound controls re-read these values because the settings objects behind them may
            // have just been replaced; offsets and print flags are not raised here.
            OnPropertyChanged(nameof(BlackLevel));
            OnPropertyChanged(nameof(WhiteLevel));
            OnPropertyChanged(nameof(Gamma));
            OnPropertyChanged(nameof(Sharpen));
            OnPropertyChanged(nameof(Buffer));
            OnPropertyChanged(nameof(BackgroundHeight));
            OnPropertyChanged(nameof(BackgroundWidth));
            OnPropertyChanged(nameof(MarginLeft));
            OnPropertyChanged(nameof(MarginTop));
            OnPropertyChanged(nameof(MarginRight));
            OnPropertyChanged(nameof(MarginBottom));
        }

        /// <summary>
        /// Returns true only when layout settings are enabled and an entry exists for the current
        /// front layout; false means no values were changed.
        /// </summary>
        public bool SetLayoutDefaults()
        {
            if (!_administrationSettings.LayoutSettingsEnabled)
                return false;

            var settings =
                _cardPrintSettings.LayoutSettings?.FirstOrDefault(x => FrontCardLayout != null && x.FrontLayout == FrontCardLayout.CardName);

            if (settings == null)
                return false;

            // Set before PrinterName because that setter's GetTrays assigns SelectedTray from
            // DefaultTray, so the stored tray survives the printer refresh.
            _cardPrintSettings.DefaultTray = settings.DefaultTray;
            // Back layout is looked up by the stored key; a key missing from CardTypes yields
            // null.
            BackCardLayout = CardTypes.FirstOrDefault(x => x.Key == settings.BackLayout).Value;
            SelectedTray = settings.DefaultTray;
            // Runs the full printer refresh, which may replace dithering and print settings with
            // the printer's certified ones.
            PrinterName = settings.DefaultPrinter;
            // Assigned after PrinterName so the layout's paper size replaces the one GetSizes
            // picked from DefaultPaperSize.
            SelectedPaperSize = settings.DefaultPaperSize;
            // Each assignment goes through its property, so it updates the settings object and
            // raises a notification.
            PrintOffsetX = settings.PrintOffsetX;
            PrintOffsetY = settings.PrintOffsetY;
            MarginLeft = settings.MarginLeft;
            MarginTop = settings.MarginTop;
            MarginRight = settings.MarginRight;
            MarginBottom = settings.MarginBottom;
            PrintBackground = settings.PrintBackground;
            PrintDemographics = settings.PrintDemographics;
            PrintName = settings.PrintName;
            PrintDate = settings.PrintDate;
            PrintSubjectSignature = settings.PrintSubjectSignature;
            PrintOfficialSignature = settings.PrintOfficialSignature;
            PrintReason = settings.PrintReason;
            return true;
        }

        // ReSharper disable UnusedMember.Global

        /// <summary>
        /// Gets the printing options.
        /// </summary>
        public PrintingOptions PrintingOptions
        {
            get
            {
                // A new snapshot is built on each read, so later edits to margins or layouts are
                // not seen by an options object already obtained.
                return new PrintingOptions
                {
                    Printer = _cardPrintSettings.DefaultPrinter,
                    FrontCardLayout = FrontCardLayout,
                    BackCardLayout = BackCardLayout,
                    PrintTest = TestPrint,
                    Copies = Copies,
                    MarginLeft = MarginLeft,
                    MarginTop = MarginTop,
                    MarginRight = MarginRight,
                    MarginBottom = MarginBottom
                };
            }
        }

        public ObservableCollection<String> InstalledPrinters
        {
            get { return _installedPrinters; }
            set
            {
                SetProperty(ref _installedPrinters, value);
            }
        }

        /// <summary>
        /// Dictionary of card
        /// layouts that are visible for printing
        /// </summary>
        public Dictionary<string, ICardLayout> CardTypes
        {
            get
            {
                // Rebuilt on every read: only print-visible layouts that pass the service
                // predicate, sorted by card name and then by Order.
                var filteredCardLayouts =
                    CardLayouts
                        .Where(x => x.PrintVisible)
                        .Where(_cardLayoutService.PrintLayoutFilteringPredicate)
                        .OrderBy(x => x.CardName)
                        .ThenBy(x => x.Order);

                // Keyed by CardName, so two visible layouts sharing a name make ToDictionary throw
                // an ArgumentException.
                return filteredCardLayouts
                    .ToDictionary(
                        cardLayout => cardLayout.CardName,
                        cardLayout => cardLayout);
            }
        }

        /// <summary>
        /// Dictionary of employer print options to display in print form
        /// </summary>
        public Dictionary<string, EmployerPrintOptions> EmployerPrintOptions
        {
            get
            {
                // Keyed by display name, so two enum values with the same display name make
                // ToDictionary throw.
                return Enum.GetValues(typeof(EmployerPrintOptions))
                    .Cast<EmployerPrintOptions>()
                    .ToDictionary(
                        option => option.ToDisplayName(),
                        option => option);
            }
        }

        #region Cliché Dithering Enhancements

        public int BlackLevel
        {
            // Reads DitheringSettings without a null check, relying on SetDefaults having created
            // it.
            get { return _cardPrintSettings.DitheringSettings.Black; }
            set
            {
                _cardPrintSettings.DitheringSettings.Black = value;
                OnPropertyChanged(nameof(BlackLevel));
            }
        }

        public int WhiteLevel
        {
            get { return _cardPrintSettings.DitheringSettings.White; }
            set
            {
                _cardPrintSettings.DitheringSettings.White = value;
                OnPropertyChanged(nameof(WhiteLevel));
            }
        }

        public double Gamma
        {
            get { return _cardPrintSettings.DitheringSettings.Gamma; }
            set
            {
                _cardPrintSettings.DitheringSettings.Gamma = value;
                OnPropertyChanged(nameof(Gamma));
            }
        }

        public double Sharpen
        {
            get { return _cardPrintSettings.DitheringSettings.Sharpen; }
            set
            {
                _cardPrintSettings.DitheringSettings.Sharpen = value;
                OnPropertyChanged(nameof(Sharpen));
            }
        }

        #endregion

        /// <summary>
        /// Offsets are stored per front layout by Save but are not included in PrintingOptions.
        /// </summary>
        public int PrintOffsetY
        {
            get
            {
                return _cardPrintSettings.PrintOffsetY;
            }
            set
            {
                _cardPrintSettings.PrintOffsetY = value;
                OnPropertyChanged(nameof(PrintOffsetY));
            }
        }

        public int PrintOffsetX
        {
            get
            {
                return _cardPrintSettings.PrintOffsetX;
            }
            set
            {
                _cardPrintSettings.PrintOffsetX = value;
                OnPropertyChanged(nameof(PrintOffsetX));
            }
        }

        /// <summary>
        /// Stored globally only; neither Save nor SetLayoutDefaults copies it into per-layout
        /// entries.
        /// </summary>
        public int SlapRotation
        {
            get
            {
                return _cardPrintSettings.SlapRotation;
            }
            set
            {
                _cardPrintSettings.SlapRotation = value;
                OnPropertyChanged(nameof(SlapRotation));
            }
        }

        /// <summary>
        /// This and the following print flags are copied into and out of per-layout entries by Save
        /// and SetLayoutDefaults.
        /// </summary>
        public bool PrintDemographics
        {
            get
            {
                return _cardPrintSettings.PrintDemographics;
            }
            set
            {
                _cardPrintSettings.PrintDemographics = value;
                OnPropertyChanged(nameof(PrintDemographics));
            }
        }

        public bool PrintName
        {
            get
            {
                return _cardPrintSettings.PrintName;
            }
            set
            {
                _cardPrintSettings.PrintName = value;
                OnPropertyChanged(nameof(PrintName));
            }
        }

        public bool PrintDate
        {
            get
            {
                return _cardPrintSettings.PrintDate;
            }
            set
            {
                _cardPrintSettings.PrintDate = value;
                OnPropertyChanged(nameof(PrintDate));
            }
        }

        public bool PrintSubjectSignature
        {
            get
            {
                return _cardPrintSettings.PrintSubjectSignature;
            }
            set
            {
                _cardPrintSettings.PrintSubjectSignature = value;
                OnPropertyChanged(nameof(PrintSubjectSignature));
            }
        }

        public bool PrintOfficialSignature
        {
            get
            {
                return _cardPrintSettings.PrintOfficialSignature;
            }
            set
            {
                _cardPrintSettings.PrintOfficialSignature = value;
                OnPropertyChanged(nameof(PrintOfficialSignature));
            }
        }

        public bool PrintBackground
        {
            get
            {
                return _cardPrintSettings.PrintBackground;
            }
            set
            {
                _cardPrintSettings.PrintBackground = value;
                OnPropertyChanged(nameof(PrintBackground));
            }
        }

        public bool PrintReason
        {
            get
            {
                return _cardPrintSettings.PrintReason;
            }
            set
            {
                _cardPrintSettings.PrintReason = value;
                OnPropertyChanged(nameof(PrintReason));
            }
        }

        // ReSharper restore UnusedMember.Global

        /// <summary>
        /// Dictionary of dithering algorithms
        /// </summary>
        public Dictionary<DithererOptions, string> DithererList
        {
            get
            {
                // Unlike the other option dictionaries this one is keyed by the enum value, with
                // the display name as the value.
                return Enum.GetValues(typeof(DithererOptions))
                    .Cast<DithererOptions>()
                    .ToDictionary(
                        x => x,
                        x => x.ToDisplayName());
            }
        }

        public bool ShowTrays
        {
            get
            {
                return _showTrays;
            }
            set
            {

                SetProperty(ref _showTrays, value);
            }
        }

        /// <summary>
        /// Held only in memory; Save copies it into DefaultTray and the per-layout entry.
        /// </summary>
        public string SelectedTray
        {
            get
            {
                return _selectedTray;
            }
            set
            {
                SetProperty(ref _selectedTray, value);
            }
        }

        public string SelectedPaperSize
        {
            get
            {
                return _selectedPaperSize;
            }
            set
            {
                SetProperty(ref _selectedPaperSize, value);
            }
        }

        /// <summary>
        /// Also switches GetInstalledPrinters to certified-only filtering and to choosing the first
        /// certified printer.
        /// </summary>
        public bool IsPrintServer
        {
            get
            {
                return _isPrintServer;
            }
            set
            {
                SetProperty(ref _isPrintServer, value);
                UpdateShowEnhancement();
            }
        }

        public bool ShowEnhancementOptions
        {
            get
            {
                return _showEnhancementOptions;
            }
            set
            {
                SetProperty(ref _showEnhancementOptions, value);
            }
        }

        public ObservableCollection<String> PrinterTrays
        {
            get
            {
                return _printerTrays;
            }
            set
            {
                SetProperty(ref _printerTrays, value);
            }
        }

        public ObservableCollection<String> PrinterPaperSizes
        {
            get
            {
                return _printerPaperSizes;
            }
            set
            {
                SetProperty(ref _printerPaperSizes, value);
            }
        }

        /// <summary>
        /// Queries the current printer's paper sources through a PrintDocument and refills
        /// PrinterTrays with their names.
        /// </summary>
        private void GetTrays()
        {
            PrintDocument printDocument = new PrintDocument();
            printDocument.PrinterSettings.PrinterName = PrinterName;

            PrinterTrays.Clear();
            // Trays are hidden until at least one source is found, so a printer with no sources
            // leaves the list empty and hidden.
            ShowTrays = false;

            for (int i = 0; i < printDocument.PrinterSettings.PaperSources.Count; ++i)
            {
                PrinterTrays.Add(printDocument.PrinterSettings.PaperSources[i].SourceName);
            }

            if (PrinterTrays.Count > 0)
            {
                ShowTrays = true;
                // The saved default tray is selected without checking that it is one of the names
                // just listed.
                SelectedTray = _cardPrintSettings.DefaultTray;
            }
        }

        /// <summary>
        /// Same approach as GetTrays for paper sizes, but with no visibility flag;
        /// SelectedPaperSize changes only if at least one size is found.
        /// </summary>
        private void GetSizes()
        {
            PrintDocument printDocument = new PrintDocument();
            printDocument.PrinterSettings.PrinterName = PrinterName;

            PrinterPaperSizes.Clear();

            for (int i = 0; i < printDocument.PrinterSettings.PaperSizes.Count; ++i)
            {
                PrinterPaperSizes.Add(printDocument.PrinterSettings.PaperSizes[i].PaperName);
            }

            if (PrinterPaperSizes.Count > 0) { SelectedPaperSize = _cardPrintSettings.DefaultPaperSize; }
        }

        public EmployerPrintOptions EmployerPrintOption
        {
            get
            {
                return _cardPrintSettings.EmployerPrintOption;
            }
            set
            {
                _cardPrintSettings.EmployerPrintOption = value;
                OnPropertyChanged(nameof(EmployerPrintOption));
            }
        }

        /// <summary>
        /// Margins are passed into PrintingOptions, stored per layout and re-announced by
        /// SetDefaults.
        /// </summary>
        public double MarginLeft
        {
            get
            {
                return _cardPrintSettings.MarginLeft;
            }
            set
            {
                _cardPrintSettings.MarginLeft = value;
                OnPropertyChanged(nameof(MarginLeft));
            }
        }

        public double MarginTop
        {
            get
            {
                return _cardPrintSettings.MarginTop;
            }
            set
            {
                _cardPrintSettings.MarginTop = value;
                OnPropertyChanged(nameof(MarginTop));
            }
        }

        public double MarginRight
        {
            get
            {
                return _cardPrintSettings.MarginRight;
            }
            set
            {
                _cardPrintSettings.MarginRight = value;
                OnPropertyChanged(nameof(MarginRight));
            }
        }

        public double MarginBottom
        {
            get
            {
                return _cardPrintSettings.MarginBottom;
            }
            set
            {
                _cardPrintSettings.MarginBottom = value;
                OnPropertyChanged(nameof(MarginBottom));
            }
        }

        public double? Buffer
        {
            get
            {
                // Nullable value read from PrintSettings without a null check, relying on
                // SetDefaults having created it.
                return _cardPrintSettings.PrintSettings.Buffer;
            }
            set
            {
                _cardPrintSettings.PrintSettings.Buffer = value;
                OnPropertyChanged(nameof(Buffer));
            }
        }

        public double BackgroundHeight
        {
            get
            {
                // Reports 0 when no background size is stored.
                return _cardPrintSettings.PrintSettings.DefaultBackgroundSize?.Height ?? 0;
            }
            set
            {
                // Keeps the stored width; with no stored size, width becomes 0. Example: no size,
                // set height 200 gives (0, 200); then setting width 150 gives (150, 200).
                _cardPrintSettings.PrintSettings.DefaultBackgroundSize = _cardPrintSettings.PrintSettings.DefaultBackgroundSize == null ?
                    new System.Windows.Size(0, value) :
                    new System.Windows.Size(_cardPrintSettings.PrintSettings.DefaultBackgroundSize.Value.Width,
                        value);

                OnPropertyChanged(nameof(BackgroundHeight));
            }
        }

        public double BackgroundWidth
        {
            get
            {
                return _cardPrintSettings.PrintSettings.DefaultBackgroundSize?.Width ?? 0;
            }
            set
            {
                // Keeps the stored height, using 0 when no size is stored yet.
                _cardPrintSettings.PrintSettings.DefaultBackgroundSize = _cardPrintSettings.PrintSettings.DefaultBackgroundSize == null ?
                    new System.Windows.Size(value, 0) :
                    new System.Windows.Size(value,
                        _cardPrintSettings.PrintSettings.DefaultBackgroundSize.Value.Height);

                OnPropertyChanged(nameof(BackgroundWidth));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is a test print.
        /// </summary>
        public bool TestPrint
        {
            get
            {
                return _cardPrintSettings.TestPrint;
            }
            set
            {
                _cardPrintSettings.TestPrint = value;
                OnPropertyChanged(nameof(TestPrint));
            }
        }

        public void UpdateShowEnhancement()
        {
            // Enhancement options show only when the printer is neither certified nor in
            // print-server mode; either flag being true hides them.
            ShowEnhancementOptions = !IsCertifiedPrinter && !IsPrintServer;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the installed printers.
        /// </summary>
        /// <returns></returns>
        private string[] GetInstalledPrinters()
        {
            try
            {
                // In certified-only or print-server mode only printers the service reports as
                // certified are listed; otherwise every installed printer is returned.
                if (_mitreSettings.CertifiedPrintersOnly || IsPrintServer)
                {
                    // ReSharper disable once ArrangeStaticMemberQualifier
                    var printers = PrinterSettings.InstalledPrinters;

                    List<string> allowedPrinters = new List<string>();

                    for (int i = 0; i < printers.Count; i++)
                    {
                        var printerName = printers[i];
                        if (_certifiedPrinterService.IsCertified(printerName))
                        {
                            allowedPrinters.Add(printerName);
                        }
                    }
                    // In print-server mode with at least one certified printer, the first one is
                    // selected, running the full PrinterName setter; with none, the printer stays
                    // unchanged.
                    if(IsPrintServer && allowedPrinters.Count > 0)
                    {
                        PrinterName = allowedPrinters[0];
                    }

                    return allowedPrinters.ToArray();
                }

                // ReSharper disable once ArrangeStaticMemberQualifier
                return PrinterSettings.InstalledPrinters.ToArray();
            }
            catch (Win32Exception)
            {
                // A Win32Exception while enumerating printers yields an empty list instead of
                // failing Initialize.
                return new string[0];
            }
        }

        #endregion
    }
}
