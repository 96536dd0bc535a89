/*
 * This is the view model behind the Mitre print dialog. It offers a filtered set of exported card
 * layouts and turns the chosen key into a layout plus a MitrePrintOptions value. It also exposes
 * print, dithering, margin and background settings that read and write straight through the
 * injected CardPrintSettings. MEF builds it through the importing constructor, then
 * OnImportsSatisfied reassigns the saved printer so that printer's certified settings are loaded.
 * Selecting a printer or a card type both finish in LoadDefaultOptions. PrintingOptions packs the
 * printer, layout, copies and margins into a new object on every read.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using CyvaTro.Extensions;
using CyvaTro.ImageProcessing.Enums;
using CyvaTro.ImageProcessing.Models;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Enums;
using CyvaTro.Printing.Models;
using CyvaTro.UI.ViewModel;
using System;

namespace CyvaTro.Printing.ViewModels
{
    [Export(typeof(MitrePrintDialogViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MitrePrintDialogViewModel : ViewModelBase, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// The properties below hold no copies of their own. Each one reads from and writes to this
        /// object, so edits land on it immediately.
        /// </summary>
        private CardPrintSettings _cardPrintSettings;
        /// <summary>
        /// This holds every ICardLayout export gathered by ImportMany. CardTypes filters it on each
        /// read.
        /// </summary>
        private IEnumerable<ICardLayout> _cardLayouts;
        private ICertifiedPrinterService _certifiedPrinterService;

        [ImportingConstructor]
        public MitrePrintDialogViewModel(CardPrintSettings _cardPrintSettings, [ImportMany] IEnumerable<ICardLayout> _cardLayouts, ICertifiedPrinterService _certifiedPrinterService)
        {
            this._cardPrintSettings = _cardPrintSettings;
            this._cardLayouts = _cardLayouts;
            this._certifiedPrinterService = _certifiedPrinterService;
            // Copies starts at 1, and it is the only value PrintingOptions takes from this class
            // rather than from the settings.
            Copies = 1;
        }

        public int Copies { get; set; }
        public  MitrePrintOptions MitrePrintOptions { get; set; }

        #region Satisfy Imports
        public void OnImportsSatisfied()
        {
            // This reassigns the current value so the PrinterName setter runs. The setter replaces
            // the dithering and print settings with the printer's certified configuration, or with
            // fresh defaults when none is returned.
            PrinterName = _cardPrintSettings.DefaultPrinter;
        }
        #endregion Satisfy Imports

        #region Properties

        private const string Aloi = "Aloi";
        private const string Wu = "Wu";
        private const string A8TestTargetLayout = "A8 Test Target";
        private const string CalibrateTestTargetLayout = "Calibrate Test Target";
        /// <summary>
        /// These names do two jobs. They act as the filter for CardTypes, and they are the keys
        /// matched in the SelectedCardTypeKey switch.
        /// </summary>
        private static readonly string[] AllowedLayouts = { Aloi, Wu, A8TestTargetLayout, CalibrateTestTargetLayout };
        private ICardLayout cardLayout;
        public ICardLayout CardLayout
        {
            get { return cardLayout; }
            set { cardLayout = value; OnPropertyChanged(); }
        }

        private string selectedCardTypeKey;
        public string SelectedCardTypeKey
        {
            get { return selectedCardTypeKey; }
            set
            {
                // The key is stored even when it matches nothing. In that case CardLayout,
                // MitrePrintOptions and the background stay unchanged, and no change is raised.
                selectedCardTypeKey = value;
                ICardLayout cardLayout;
                // This reads CardTypes, so the dictionary is rebuilt for every assignment.
                if (string.IsNullOrEmpty(value) == false && CardTypes.TryGetValue(value, out cardLayout) == true)
                {
                    CardLayout = cardLayout;
                    // Both Aloi and Wu resolve to the FD258 layout. For example, "Aloi" sets
                    // CardLayout to the FD258 control and MitrePrintOptions to Aloi. "A8 Test
                    // Target" selects TestTarget, and LoadDefaultOptions then sets an 8.5 by 11
                    // background.
                    switch (value)
                    {
                        case Aloi:
                            MitrePrintOptions = MitrePrintOptions.Aloi;
                            break;
                        case Wu:
                            MitrePrintOptions = MitrePrintOptions.Wu;
                            break;
                        case A8TestTargetLayout:
                            MitrePrintOptions = MitrePrintOptions.TestTarget;
                            break;
                        case CalibrateTestTargetLayout:
                            MitrePrintOptions = MitrePrintOptions.Calibrate;
                            break;
                    }

                    LoadDefaultOptions();
                    OnPropertyChanged();
                }                
            }
        }

        public static string Title { get { return "Mitre Print Files"; } }

        public PrintingOptions PrintingOptions
        {
            get
            {
                // A new object is built on each read, so later edits to the view model do not
                // change an instance that was already handed out.
                var printOptions = new PrintingOptions
                {
                    Printer = _cardPrintSettings.DefaultPrinter,
                    FrontCardLayout = CardLayout,
                    Copies = Copies,
                };

                printOptions.MarginLeft = MarginLeft;
                printOptions.MarginTop = MarginTop;
                printOptions.MarginRight = MarginRight;
                printOptions.MarginBottom = MarginBottom;

                return printOptions;
            }
        }

        public static PrinterSettings.StringCollection? InstalledPrinters
        {
            get
            {
                try
                {
                    // When the printer list cannot be enumerated, the Win32Exception is caught and
                    // null is returned instead.
                    return PrinterSettings.InstalledPrinters;
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    return null;
                }
            }
        }

        public Dictionary<string, ICardLayout> CardTypes
        {
            get
            {
                // ToDictionary throws if two exports share a CardName.
                var allowedLayouts = _cardLayouts
                 .Where(x => AllowedLayouts.Contains(x.CardName) || x.CardName == "FD258")
                 .ToDictionary(cardLayout => cardLayout.CardName, cardLayout => cardLayout);
                // An exported layout named FD258 is required. Without one, this indexer throws
                // KeyNotFoundException.
                var fdLayout = allowedLayouts["FD258"];
                var cardList = new Dictionary<string, ICardLayout>();
                cardList.Add(Aloi, fdLayout);
                cardList.Add(Wu, fdLayout);

                // FD258 is removed here so it is offered only under the Aloi and Wu keys. The
                // remaining allowed layouts, such as the test targets, keep their own names.
                allowedLayouts.Remove("FD258");
                foreach (var layout in allowedLayouts)
                {
                    cardList.Add(layout.Key, layout.Value);
                }
                return cardList;
            }
        }

        public string PrinterName
        {
            get { return _cardPrintSettings.DefaultPrinter; }
            set
            {
                // The value is saved even when empty. Certified defaults are loaded only for a
                // non-empty name.
                _cardPrintSettings.DefaultPrinter = value;
                if (string.IsNullOrEmpty(value) == false)
                {
                    var certifiedConfiguration = _certifiedPrinterService.GetCertifiedPrinter(value);
                    // If the certified lookup returns null, both arguments are null and
                    // SetDefaults installs new default objects.
                    SetDefaults(certifiedConfiguration?.DitheringSettings, certifiedConfiguration?.PrintSettings);
                    // This must run after SetDefaults. Because SetDefaults replaces PrintSettings,
                    // a test target's 8.5 by 11 background would otherwise be lost.
                    LoadDefaultOptions();
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The ?? fallbacks keep both settings objects non-null, which the dithering and background
        /// properties depend on. Change events are raised so bound controls re-read every value
        /// that is backed by these objects or by the margins.
        /// </summary>
        public void SetDefaults(DitheringSettings? ditheringSettings = null, PrintSettings? printSettings = null)
        {
            _cardPrintSettings.DitheringSettings = ditheringSettings ?? new DitheringSettings();
            _cardPrintSettings.PrintSettings = printSettings ?? new PrintSettings();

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
        /// The four properties below go through DitheringSettings and rely on it being non-null.
        /// </summary>
        public int BlackLevel
        {
            get { return _cardPrintSettings.DitheringSettings.Black; }
            set { _cardPrintSettings.DitheringSettings.Black = value; OnPropertyChanged(nameof(BlackLevel)); }
        }
        public int WhiteLevel
        {
            get { return _cardPrintSettings.DitheringSettings.White; }
            set { _cardPrintSettings.DitheringSettings.White = value; OnPropertyChanged(nameof(WhiteLevel)); }
        }
        public double Gamma
        {
            get { return _cardPrintSettings.DitheringSettings.Gamma; }
            set { _cardPrintSettings.DitheringSettings.Gamma = value; OnPropertyChanged(nameof(Gamma)); }
        }
        public double Sharpen
        {
            get { return _cardPrintSettings.DitheringSettings.Sharpen; }
            set { _cardPrintSettings.DitheringSettings.Sharpen = value; OnPropertyChanged(nameof(Sharpen)); }
        }

        public int PrintOffsetY
        {
            get { return _cardPrintSettings.PrintOffsetY; }
            set { _cardPrintSettings.PrintOffsetY = value; OnPropertyChanged(); ; }
        }

        public int PrintOffsetX
        {
            get { return _cardPrintSettings.PrintOffsetX; }
            set { _cardPrintSettings.PrintOffsetX = value; OnPropertyChanged(); }
        }

        public int SlapRotation
        {
            get { return _cardPrintSettings.SlapRotation; }
            set { _cardPrintSettings.SlapRotation = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// This maps each DithererOptions value to its ToDisplayName text, and it is rebuilt on
        /// every read.
        /// </summary>
        public static Dictionary<DithererOptions, string> DithererList { get { return Enum.GetValues<DithererOptions>().ToDictionary(x => x, x => x.ToDisplayName()); } }

        public double MarginLeft
        {
            get { return _cardPrintSettings.MarginLeft; }
            set { _cardPrintSettings.MarginLeft = value; OnPropertyChanged(); ; }
        }

        public double MarginTop
        {
            get { return _cardPrintSettings.MarginTop; }
            set { _cardPrintSettings.MarginTop = value; OnPropertyChanged(); }
        }

        public double MarginRight
        {
            get { return _cardPrintSettings.MarginRight; }
            set { _cardPrintSettings.MarginRight = value; OnPropertyChanged(); }
        }

        public double MarginBottom
        {
            get { return _cardPrintSettings.MarginBottom; }
            set { _cardPrintSettings.MarginBottom = value; OnPropertyChanged(); }
        }

        public double? Buffer
        {
            get { return _cardPrintSettings.PrintSettings.Buffer; }
            set { _cardPrintSettings.PrintSettings.Buffer = value; OnPropertyChanged(); }
        }

        public double BackgroundHeight
        {
            get
            {
                // When no size has been set, this reads as 0.
                return _cardPrintSettings.PrintSettings.DefaultBackgroundSize?.Height ?? 0;
            }
            set
            {
                // Size is rebuilt whole, keeping the current width. Starting from null, setting a
                // height of 11 gives (0, 11), and setting a width of 8.5 afterwards gives (8.5,
                // 11).
                if(_cardPrintSettings.PrintSettings.DefaultBackgroundSize == null)
                {
                    _cardPrintSettings.PrintSettings.DefaultBackgroundSize = new Size(0, value);
                }
                else
                {
                    _cardPrintSettings.PrintSettings.DefaultBackgroundSize = new Size(_cardPrintSettings.PrintSettings.DefaultBackgroundSize.Value.Width, value);
                }
                
                OnPropertyChanged();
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
                // This mirrors BackgroundHeight but keeps the current height. A null size becomes
                // (value, 0).
                if(_cardPrintSettings.PrintSettings.DefaultBackgroundSize == null)
                {
                    _cardPrintSettings.PrintSettings.DefaultBackgroundSize = new Size(value, 0);
                }
                else
                {
                    _cardPrintSettings.PrintSettings.DefaultBackgroundSize = new Size(value, _cardPrintSettings.PrintSettings.DefaultBackgroundSize.Value.Height);
                }

                OnPropertyChanged();
            }
        }

        public bool PrintDemographics
        {
            get { return _cardPrintSettings.PrintDemographics; }
            set { _cardPrintSettings.PrintDemographics = value; OnPropertyChanged(); }
        }

        public bool PrintName
        {
            get { return _cardPrintSettings.PrintName; }
            set { _cardPrintSettings.PrintName = value; OnPropertyChanged(); }
        }

        public bool PrintDate
        {
            get { return _cardPrintSettings.PrintDate; }
            set { _cardPrintSettings.PrintDate = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// This is bound to PrintSubjectSignature. The property name differs from the field it
        /// stores.
        /// </summary>
        public bool PrintApplicantSignature
        {
            get { return _cardPrintSettings.PrintSubjectSignature; }
            set { _cardPrintSettings.PrintSubjectSignature = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// This is backed by PrintOfficialSignature.
        /// </summary>
        public bool PrintOfficerSignature
        {
            get { return _cardPrintSettings.PrintOfficialSignature; }
            set { _cardPrintSettings.PrintOfficialSignature = value; OnPropertyChanged(); }
        }

        public bool PrintBackground
        {
            get { return _cardPrintSettings.PrintBackground; }
            set { _cardPrintSettings.PrintBackground = value; OnPropertyChanged(); }
        }

        public bool PrintReason
        {
            get { return _cardPrintSettings.PrintReason; }
            set { _cardPrintSettings.PrintReason = value; OnPropertyChanged(); }
        }
        public EmployerPrintOptions EmployerPrintOption
        {
            get { return _cardPrintSettings.EmployerPrintOption; }
            set { _cardPrintSettings.EmployerPrintOption = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// This maps in the reverse direction, from display name to value, so it throws if two
        /// values share the same display name.
        /// </summary>
        public static Dictionary<string, EmployerPrintOptions> EmployerPrintOptions
        {
            get { return Enum.GetValues<EmployerPrintOptions>().ToDictionary(option => option.ToDisplayName(), option => option); }
        }
        #endregion Properties

        /// <summary>
        /// Only TestTarget changes anything. It goes through the property setters, so change
        /// notifications are raised. Any other option leaves the background size as it is.
        /// </summary>
        private void LoadDefaultOptions()
        {
            if(MitrePrintOptions == MitrePrintOptions.TestTarget)
            {
                BackgroundWidth = 8.5;
                BackgroundHeight = 11;
            }
        }
    }
}
