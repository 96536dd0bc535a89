/*
 * Code-behind for a demographic page exported under the page name
 * Scheduling_IdentificationDocument, using an imported PrintOnlyViewModel as its data context.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.UI;
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.Demographic;

namespace CyvaTro.Demographics.Scheduling.Views.Demographic;

/// <summary>
/// Interaction logic for IdentificationDocument.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "Scheduling_IdentificationDocument")]
public partial class IdentificationDocument : DemographicBase
{
	public IdentificationDocument()
	{
		InitializeComponent();
	}

	[Import]
	public PrintOnlyViewModel ViewModel
	{
		// Reading this returns null when the data context holds any other type.
		get { return DataContext as PrintOnlyViewModel; }
		set { DataContext = value; }
	}
}
