/*
 * Code-behind for the scheduling import dialog window. It fills its imports from the shared MEF
 * container, then sets the view model's CloseAction to accept and close the dialog.
 */
using System.ComponentModel.Composition;
using CyvaTro.Demographics.Scheduling.ViewModels;
using CyvaTro.UI;
using CyvaTro.UI.Views.UserControls;

namespace CyvaTro.Demographics.Scheduling.Views.Import;

/// <summary>
/// Interaction logic for ImportPopup.xaml
/// </summary>
public partial class ImportPopup : DialogWindow
{
	public ImportPopup()
	{
		InitializeComponent();
		// This must run before CloseAction is assigned, because ViewModel is set only through this
		// import.
		MEF.Container?.SatisfyImportsOnce(this);
		ViewModel.CloseAction = () =>
		{ 
			DialogResult = true;
			Close();
		};
	}

	[Import]
	public ImportViewModel ViewModel
	{
		get { return DataContext as ImportViewModel; }
		set { DataContext = value; }
	}
}
