/*
 * This is the code-behind for the print card dialog. The constructor composes the view model
 * through MEF and initialises it. The Test and OK buttons set TestPrint, save and accept the
 * dialog, while Cancel only saves.
 */
using System.ComponentModel.Composition;
using System.Windows;
using CyvaTro.Printing.ViewModels;
using CyvaTro.UI;
using CyvaTro.UI.Views.UserControls;

namespace CyvaTro.Printing.Views
{
	/// <summary>
	/// Interaction logic for PrintCardDialog.xaml
	/// </summary>
	public partial class PrintCardDialog : DialogWindow
    {
        [Import]
        public PrintCardViewModel ViewModel
        {
            get { return DataContext as PrintCardViewModel; }
            set { DataContext = value; }
        }

		public PrintCardDialog()
		{
			this.InitializeComponent();
			var container = MEF.Container;
            if (container != null)
            {
                // ViewModel must be imported here, because Initialize is called on it right away.
                container.SatisfyImportsOnce(this);
            }
            ViewModel.Initialize();
        }

		private void Test_Click(object sender, RoutedEventArgs e)
		{
            // TestPrint is set before Save so that the saved state records which button was
            // pressed.
            ViewModel.TestPrint = true;
            ViewModel.Save();
            this.DialogResult = true;
		}

		private void OK_Click(object sender, RoutedEventArgs e)
		{
            ViewModel.TestPrint = false;
            ViewModel.Save();
            this.DialogResult = true;
        }

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
            // This saves but leaves DialogResult unset.
            ViewModel.Save();
        }
	}
}
