/*
 * Exports a card layout through MEF as ICardLayout. The non-shared creation policy means each
 * import gets a new instance. Every member returns a fixed value except PrintVisible.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Layouts
{
	/// <summary>
	/// Interaction logic for Bosnia.xaml
	/// </summary>
	[Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class Bosnia : UserControl, ICardLayout
	{
		public Bosnia()
		{
			InitializeComponent();
		}

		public string CardName => "Bosnia";
		public int Order => 100;
		public float CardWidth => (float)8;
		public float CardHeight => (float)11;
		public bool ScanVisible => false;
		/// <summary>
		/// Has no initializer, so it starts false, unlike most layouts here.
		/// </summary>
		public bool PrintVisible { get; set; }
		public bool IsTransactionTypeSpecific => false;
		public List<string> TypeOfTransactions => null;
		public CyvaTro.Efts.Enums.CaptureProfile[]? CaptureProfiles => null;
	}
}
