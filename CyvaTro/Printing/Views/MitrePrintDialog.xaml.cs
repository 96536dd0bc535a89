/*
 * This is the code-behind for the Mitre print dialog. MEF injects its view model, which becomes
 * the DataContext, and the Print button accepts the dialog.
 */
using System.ComponentModel.Composition;
using System.Windows;
using CyvaTro.Printing.ViewModels;
using CyvaTro.UI;
using CyvaTro.UI.Views.UserControls;

namespace CyvaTro.Printing.Views
{
    /// <summary>
    /// Interaction logic for MitrePrintDialog.xaml
    /// </summary>
    public partial class MitrePrintDialog : DialogWindow
    {
        [Import]
        public MitrePrintDialogViewModel ViewModel
        {
            // The view model is stored as the DataContext, so bindings see whatever MEF imports.
            get { return DataContext as MitrePrintDialogViewModel; }
            set { DataContext = value; }
        }

        public MitrePrintDialog()
        {
            this.InitializeComponent();
            var container = MEF.Container;
            // With no container, the import is never satisfied and ViewModel stays null.
            if (container != null)
            {
                container.SatisfyImportsOnce(this);
            }
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            // Printing is left to whoever opened the dialog. This handler only reports acceptance
            // through DialogResult.
            this.DialogResult = true;
        }
    }
}
