/*
 * Dialog whose view model, imported through MEF, is handed this window as its IDialogResult so
 * that it can end the dialog by calling ButtonPressed.
 */
using System.ComponentModel.Composition;
using CyvaTro.Abstract;
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.UserControls;

namespace CyvaTro.UI.Views.Dialogs
{
	public partial class DuplicateReasonDialog : IDialogResult
	{
		public DuplicateReasonDialog()
		{
			this.InitializeComponent();
			MEF.Container.SatisfyImportsOnce(this);
			this.ViewModel.Dialog = this;
		}

		[Import]
		public DuplicateViewModel? ViewModel
		{
			get { return this.DataContext as DuplicateViewModel; }
			set { this.DataContext = value; }
		}

		#region IDialogResult Members

		public void ButtonPressed(bool dialogResult)
		{
			// Posted to the UI thread, so a caller on any thread can close the window.
			this.Dispatcher.InvokeAsync(() =>
			{
				this.DialogResult = dialogResult;
				this.Close();
			});
		}

		#endregion
	}
}
