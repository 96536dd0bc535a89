/*
 * Exports a non-shared card layout with fixed properties. It has an 8 by 8 size, shows scanning,
 * shows printing by default, and does no transaction or capture-profile filtering.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Layouts
{
	/// <summary>
	/// Interaction logic for FD1164_Identity.xaml
	/// </summary>
	[Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class FD1164_Identity : UserControl, ICardLayout
	{
		public bool PrintVisible { get; set; } = true;

		public FD1164_Identity()
		{
			InitializeComponent();
		}

		public string CardName => "FD1164 Identity";
		public int Order => 100;
		public float CardWidth => (float)8;
		public float CardHeight => (float)8;
		public bool ScanVisible => true;
		public bool IsTransactionTypeSpecific => false;
		/// <summary>
		/// Stays null because IsTransactionTypeSpecific is false.
		/// </summary>
		public List<string> TypeOfTransactions => null;
		public CyvaTro.Efts.Enums.CaptureProfile[]? CaptureProfiles => null;
	}
}
