/*
 * Code-behind for the two dialog windows. Each constructor builds the XAML and lets the MEF
 * container fill the imported ViewModel property. It then points the view model's CloseAction at
 * closing the window with DialogResult true. The ViewModel property is a typed view over
 * DataContext, so importing it also sets the binding source.
 */
namespace CyvaTro.PreEnrollment.Views {
    
    
    /// <summary>
    /// ImportPopup
    /// </summary>
    public partial class ImportPopup : CyvaTro.UI.Views.UserControls.DialogWindow, System.Windows.Markup.IComponentConnector {
        public ImportPopup() {
            InitializeComponent();
            System.ComponentModel.Composition.Hosting.CompositionContainer container = CyvaTro.UI.MEF.Container;
            if (container != null) {
                // SatisfyImportsOnce assigns the imported ViewModel. The view models are
                // non-shared exports, so each window gets a new instance.
                System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(container, this);
            }
            // Comes after the import because ViewModel reads DataContext, which the import has
            // just set.
            ViewModel.CloseAction = () => {
                // ScanQrCode checks for a true DialogResult before it attempts any lookup.
                this.DialogResult = true;
                this.Close();
            };
        }

        /// <summary>
        /// Gets or sets the ViewModel.
        /// </summary>
        [System.ComponentModel.Composition.ImportAttribute()]
        public CyvaTro.PreEnrollment.ViewModels.ImportViewModel ViewModel {
            get {
                // Null when DataContext holds nothing or another type.
                return base.DataContext as CyvaTro.PreEnrollment.ViewModels.ImportViewModel;
            }
            set {
                this.DataContext = value;
            }
        }
    }
    
    /// <summary>
    /// LocationQRPopup
    /// </summary>
    public partial class LocationQRPopup : CyvaTro.UI.Views.UserControls.DialogWindow, System.Windows.Markup.IComponentConnector {
        public LocationQRPopup() {
            InitializeComponent();
            System.ComponentModel.Composition.Hosting.CompositionContainer container = CyvaTro.UI.MEF.Container;
            if (container != null) {
                System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(container, this);
            }
            // Same wiring as ImportPopup; LocationQRCode does not read the DialogResult that this
            // sets.
            ViewModel.CloseAction = () => {
                this.DialogResult = true;
                this.Close();
            };
        }

        /// <summary>
        /// Gets or sets the ViewModel.
        /// </summary>
        [System.ComponentModel.Composition.ImportAttribute()]
        public CyvaTro.PreEnrollment.ViewModels.LocationQRViewModel ViewModel {
            get {
                return base.DataContext as CyvaTro.PreEnrollment.ViewModels.LocationQRViewModel;
            }
            set {
                this.DataContext = value;
            }
        }
    }
}
