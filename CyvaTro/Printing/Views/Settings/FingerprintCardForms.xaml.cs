/*
 * This is the fingerprint card forms settings page. It is exported as a UserControl with PageName
 * metadata, and its view model is imported into the DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Printing.ViewModels;

namespace CyvaTro.Printing.Views.Settings
{
    /// <summary>
    /// Interaction logic for FingerprintCardForms.xaml
    /// </summary>
    [Export(typeof(UserControl))]
    [ExportMetadata("PageName", "Fingerprint Card Forms")]
    public partial class FingerprintCardForms : UserControl
    {
        /// <summary>
        /// MEF fills this internal property when it composes the page, and the value ends up in the
        /// DataContext.
        /// </summary>
        [Import]
        internal FingerprintCardFormsViewModel ViewModel
        {
            get { return DataContext as FingerprintCardFormsViewModel; }
            set { DataContext = value; }
        }

        public FingerprintCardForms()
        {
            this.InitializeComponent();
        }
    }
}
