/*
 * Exports a non-shared FD258 card layout. MEF sets CardPrintSettings into a static field shared by
 * every instance, and PrintDate reads it with a default of true.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Printing.Layouts
{
	/// <summary>
	/// Interaction logic for FD258_CyvaTro.xaml
	/// </summary>
	[Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class FD258_CyvaTro : UserControl, ICardLayout, INotifyPropertyChanged
	{
		private static CardPrintSettings? _cardPrintSettings;

		public bool PrintVisible { get; set; } = true;

		public FD258_CyvaTro()
		{
			InitializeComponent();
		}

		public string CardName => "FD258";
		/// <summary>
		/// 0 is the smallest Order among these layouts.
		/// </summary>
		public int Order => 0;
		public float CardWidth => (float)8;
		public float CardHeight => (float)8;
		public bool ScanVisible => true;
		public bool IsTransactionTypeSpecific => false;
		public List<string> TypeOfTransactions => null;
		public CyvaTro.Efts.Enums.CaptureProfile[]? CaptureProfiles => null;

		[Import]
		public CardPrintSettings? CardPrintSettings
		{
			get => _cardPrintSettings;
			// Assigning through any instance replaces the settings seen by all instances of this
			// class.
			set => _cardPrintSettings = value;
		}

		public bool PrintDate => CardPrintSettings?.PrintDate ?? true;

		public event PropertyChangedEventHandler? PropertyChanged;

		/// <summary>
		/// Has a handler-shaped signature and notifies PrintDate listeners on DataContext changes.
		/// Setting CardPrintSettings raises no notice of its own.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PrintDate"));
		}
	}
}
