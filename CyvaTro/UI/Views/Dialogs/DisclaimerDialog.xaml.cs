/*
 * Accept/reject window for a disclaimer: MEF supplies the view model, the two buttons close the
 * window with DialogResult true or false, and hyperlinks in its text open outside the application.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.UserControls;

namespace CyvaTro.UI.Views.Dialogs
{
	public partial class DisclaimerDialog
	{
		public DisclaimerDialog()
		{
			InitializeComponent();
			MEF.Container.SatisfyImportsOnce(this);
			DataContext = ViewModel;
		}

		#region Properties

		[Import]
		public DisclaimerDialogViewModel ViewModel
		{
			get => DataContext as DisclaimerDialogViewModel;
			set => DataContext = value;
		}

		#endregion

		private void Reject_Clicked(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		private void Accept_Clicked(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			var uri = e.Uri;
			if (uri == null)
				return;

			// UseShellExecute lets the shell open the address with its default handler, such as a
			// browser; marking the event handled stops any further navigation handling.
			Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });

			e.Handled = true;
		}
	}
}
