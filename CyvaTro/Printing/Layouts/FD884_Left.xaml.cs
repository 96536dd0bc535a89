/*
 * Exports a non-shared card layout tied to the Type14 capture profile, with all other properties
 * fixed: an 8 by 8 size, and scan and print shown.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Efts.Enums;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Layouts
{
	/// <summary>
	/// Interaction logic for FD884_Left.xaml
	/// </summary>
	[Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class FD884_Left : UserControl, ICardLayout
	{
		public bool PrintVisible { get; set; } = true;

		public FD884_Left()
		{
			InitializeComponent();
		}

		public string CardName => "FD884 (Left)";
		public int Order => 100;
		public float CardWidth => (float)8;
		public float CardHeight => (float)8;
		public bool ScanVisible => true;
		public bool IsTransactionTypeSpecific => false;
		public List<string> TypeOfTransactions => null;
		/// <summary>
		/// Builds a new one-element array on each read, so a caller changing it does not affect
		/// later reads.
		/// </summary>
		public CaptureProfile[] CaptureProfiles => new CaptureProfile[] { CaptureProfile.Type14 };
	}
}
