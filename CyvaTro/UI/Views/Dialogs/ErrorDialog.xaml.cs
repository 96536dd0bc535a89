/*
 * Error message window that closes itself when its view model reports a button press. The
 * two-argument constructor builds an ErrorDialogViewModel with the heading and message and gives
 * it this window as CloseDialog, through which ButtonPressed is reached. The parameterless
 * constructor leaves the DataContext to be supplied from outside. Dispose hands off to the view
 * model's Cleanup, and a group of dependency properties carries styling values that markup can set
 * or bind.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CyvaTro.Abstract;
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.UserControls;

namespace CyvaTro.UI.Views.Dialogs
{
	public partial class ErrorDialog : IDialogResult,IDisposable
	{
		public ErrorDialog()
		{
			this.InitializeComponent();
		}

		public ErrorDialog(string heading, string message)
		{
			this.InitializeComponent();
			ViewModel = new ErrorDialogViewModel
			{
				Heading = heading,
				Message = message,
				CloseDialog = this,
			};
		}

		/// <summary>
		/// A typed view of DataContext: it returns null whenever the DataContext is not an
		/// ErrorDialogViewModel.
		/// </summary>
		public ErrorDialogViewModel? ViewModel
		{
			get => this.DataContext as ErrorDialogViewModel;
			set => this.DataContext = value;
		}
		#region IDialogResult Members

		public void ButtonPressed(bool dialogResult)
		{
			// Dispatched to the UI thread; WPF lets DialogResult be set only while the window is
			// shown with ShowDialog.
			this.Dispatcher.InvokeAsync(() =>
			{
				this.DialogResult = dialogResult;
				this.Close();
			});
		}

		#endregion

		public void Dispose()
		{
			// Needs the DataContext to be an ErrorDialogViewModel, as the two-argument constructor
			// sets up.
			this.ViewModel.Cleanup();
		}

		/// <summary>
		/// Registered as dependency properties so markup can set or bind them; the defaults are
		/// image shown, no shadow, padding and margin of 5, an AntiqueWhite background and a corner
		/// value of 9.
		/// </summary>
		public static readonly DependencyProperty ShowImageProperty = DependencyProperty.Register(
			nameof(ShowImage), typeof(bool), typeof(ErrorDialog), new PropertyMetadata(true));

		public static readonly DependencyProperty HasShadowProperty = DependencyProperty.Register(
			nameof(HasShadow), typeof(bool), typeof(ErrorDialog), new PropertyMetadata(false));

		public static readonly DependencyProperty BorderPaddingProperty = DependencyProperty.Register(
			nameof(BorderPadding), typeof(Thickness), typeof(ErrorDialog), new PropertyMetadata(new Thickness(5)));

		public static readonly DependencyProperty BorderMarginProperty = DependencyProperty.Register(
			nameof(BorderMargin), typeof(Thickness), typeof(ErrorDialog), new PropertyMetadata(new Thickness(5)));

		public static readonly DependencyProperty BorderBackgroundProperty = DependencyProperty.Register(
			nameof(BorderBackground), typeof(SolidColorBrush), typeof(ErrorDialog), new PropertyMetadata(Brushes.AntiqueWhite));

		public static readonly DependencyProperty BorderCornerRadiusProperty = DependencyProperty.Register(
			nameof(BorderCornerRadius), typeof(Thickness), typeof(ErrorDialog), new PropertyMetadata(new Thickness(9)));

		public bool ShowImage
		{
			get => (bool)GetValue(ShowImageProperty);
			set => SetValue(ShowImageProperty, value);
		}

		public bool HasShadow
		{
			get => (bool)GetValue(HasShadowProperty);
			set => SetValue(HasShadowProperty, value);
		}

		public Thickness BorderPadding
		{
			get => (Thickness)GetValue(BorderPaddingProperty);
			set => SetValue(BorderPaddingProperty, value);
		}

		public Thickness BorderMargin
		{
			get => (Thickness)GetValue(BorderMarginProperty);
			set => SetValue(BorderMarginProperty, value);
		}

		public SolidColorBrush BorderBackground
		{
			get => (SolidColorBrush)GetValue(BorderBackgroundProperty);
			set => SetValue(BorderBackgroundProperty, value);
		}

		public Thickness BorderCornerRadius
		{
			get => (Thickness)GetValue(BorderCornerRadiusProperty);
			set => SetValue(BorderCornerRadiusProperty, value);
		}
	}
}
