/*
 * Code-behind for the annotation options dialog. It gets its view model from MEF, fills it from
 * the given file, and maps the view model's close request onto the window's dialog result.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

using CyvaTro.Efts;
using CyvaTro.Fingerprint.ViewModel;
using CyvaTro.UI;
using CyvaTro.UI.Views.UserControls;

namespace CyvaTro.Fingerprint.Views.Dialog
{
    /// <summary>
    /// Interaction logic for AnnotationOptionsDialog.xaml
    /// </summary>
    public partial class AnnotationOptionsDialog : DialogWindow
    {
        /// <summary>
        /// MEF assigns through this setter, so importing also sets DataContext for the XAML
        /// bindings.
        /// </summary>
        [System.ComponentModel.Composition.Import]
        internal AnnotationOptionsDialogViewModel ViewModel
        {
            get { return this.DataContext as AnnotationOptionsDialogViewModel; }
            set { this.DataContext = value; }
        }

        public AnnotationOptionsDialog( EftsFile eftsFile )
            : base()
        {
            this.InitializeComponent();
            // If no container exists, no view model is imported, ViewModel stays null, and the
            // Initialize call below needs one.
            var container = MEF.Container;
            if (container != null)
                container.SatisfyImportsOnce( this );
            this.ViewModel.Initialize( eftsFile );
            this.ViewModel.CloseAction = (dialogResult) =>
            {
                // Setting DialogResult on a modal window closes it and makes ShowDialog return
                // that value.
                this.DialogResult = dialogResult;
                this.Close();
            };
        }

        /// <summary>
        /// The sender must be a RadioButton with a non-null Tag; the Tag text becomes the selected
        /// amp key.
        /// </summary>
        private void AmpCode_Selected( object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            this.ViewModel.AmpCode = rb.Tag.ToString();
        }
    }
}
