/*
 * Code-behind for the demographic page named Contact. It binds to an imported PrintOnlyViewModel
 * and cleans that view model up when the page is disposed.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.UI;
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.Demographic;

namespace CyvaTro.Demographics.Scheduling.Views.Demographic;

/// <summary>
/// Interaction logic for Contact.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Contact")]
public partial class Contact : DemographicBase
{
	public Contact()
	{
		InitializeComponent();
	}

	[Import]
	public PrintOnlyViewModel ViewModel
	{
		get { return DataContext as PrintOnlyViewModel; }
		set { DataContext = value; }
	}
	public override void Dispose()
	{
		// Dispose depends on ViewModel having been set, because it calls Cleanup on it directly.
		ViewModel.Cleanup();
	}
}
