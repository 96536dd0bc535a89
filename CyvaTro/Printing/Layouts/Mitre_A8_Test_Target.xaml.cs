/*
 * Exports a non-shared card layout with fixed values only. Its 8 by 5 size is the only height of 5
 * among these layouts, and scanning is hidden.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Layouts
{
	/// <summary>
	/// Interaction logic for Mitre_A8_Test_Target.xaml
	/// </summary>
	[Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class Mitre_A8_Test_Target : UserControl, ICardLayout
	{
		public Mitre_A8_Test_Target()
		{
			InitializeComponent();
		}

		public string CardName => "A8 Test Target";
		public int Order => 100;
		public float CardWidth => (float)8;
		public float CardHeight => (float)5;
		public bool ScanVisible => false;
		/// <summary>
		/// Has no initializer, so printing starts hidden until a caller sets it true.
		/// </summary>
		public bool PrintVisible { get; set; }
		public bool IsTransactionTypeSpecific => false;
		public List<string> TypeOfTransactions => null;
		public CyvaTro.Efts.Enums.CaptureProfile[]? CaptureProfiles => null;
	}
}
