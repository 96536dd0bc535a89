/*
 * Exports a non-shared card layout that computes its address fields from the EftsFile set as its
 * DataContext. Each read of RES or ZIP fetches the address again through Validation.GetAddress.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Efts;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Layouts
{
	/// <summary>
	/// Interaction logic for Canada.xaml
	/// </summary>
	[Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class Canada : UserControl, ICardLayout
	{
		/// <summary>
		/// Null whenever DataContext is unset or holds another type, which makes RES and ZIP return
		/// null.
		/// </summary>
		public EftsFile? EftsFile { get { return DataContext as EftsFile; } }
		public bool PrintVisible { get; set; } = true;

		public Canada()
		{
			InitializeComponent();
		}

		public string CardName => "Canadian Identification Card";
		public int Order => 100;
		public float CardWidth => (float)8;
		public float CardHeight => (float)11;
		public bool ScanVisible => true;
		public bool IsTransactionTypeSpecific => false;
		public List<string> TypeOfTransactions => null;
		public CyvaTro.Efts.Enums.CaptureProfile[]? CaptureProfiles => null;

		public string? RES
		{
			get
			{
				var Address = EftsFile?.Validation.GetAddress();

				if (Address == null) return null;

				// Format it correctly with line1, line2, then city.
				string Value = $"{Address.Line1}, ";
				// Line1 is always written with a trailing ", ". For Line1 "1 Main", an empty
				// Line2, City "Ottawa" and State "ON", the result is "1 Main, Ottawa, ON". With
				// State empty, it is "1 Main, Ottawa, ".
				if (!string.IsNullOrEmpty(Address.Line2)) Value += $"{Address.Line2}, ";
				if (!string.IsNullOrEmpty(Address.City))
					Value += $"{Address.City}, ";
				if (!string.IsNullOrEmpty(Address.State))
					Value += $"{Address.State}";

				return Value;
			}
		}
		public string? ZIP
		{
			get
			{
				var Address = EftsFile?.Validation.GetAddress();
				return Address?.PostalCode;
			}
		}
	}
}
