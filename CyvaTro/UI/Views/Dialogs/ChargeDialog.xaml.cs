/*
 * Yes/no charge confirmation window: the view model imported through MEF gets the title, message
 * and amount, plus two actions that close the window with DialogResult true or false.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.UserControls;

namespace CyvaTro.UI.Views.Dialogs
{
	public partial class ChargeDialog
	{
		public ChargeDialog(string title, string message, decimal amount)
		{
			this.InitializeComponent();

			MEF.Container?.ComposeParts(this);

			this.ViewModel.Title = title;
			// The amount fills the {0} placeholder, so message "Charge {0}?" with amount 12.50
			// gives "Charge 12.50?".
			this.ViewModel.Message = string.Format(message, amount);
			this.ViewModel.Amount = amount;
			this.ViewModel.YesAction = () =>
			{
				this.DialogResult = true;
				this.Close();
			};
			this.ViewModel.NoAction = () =>
			{
				this.DialogResult = false;
				this.Close();
			};
		}

		#region Properties

		[Import]
		public ChargeDialogViewModel? ViewModel
		{
			get => this.DataContext as ChargeDialogViewModel;
			set => this.DataContext = value;
		}

		#endregion
	}
}
