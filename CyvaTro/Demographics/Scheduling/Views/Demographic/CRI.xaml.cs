/*
 * Code-behind for a demographic page exported under the page name CRI, whose data context is the
 * imported DemographicViewModel.
 */
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.Demographic;
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace CyvaTro.Demographics.Scheduling.Views.Demographic;

/// <summary>
/// Interaction logic for CRI.xaml
/// </summary>
[Export(typeof(UserControl))]
[ExportMetadata("PageName", "CRI")]
public partial class CRI : DemographicBase
{
	public CRI()
	{
		InitializeComponent();
	}

	[Import]
	public DemographicViewModel ViewModel
	{
		// Returns null when the data context holds any other type.
		get { return DataContext as DemographicViewModel; }
		set { DataContext = value; }
	}
}
