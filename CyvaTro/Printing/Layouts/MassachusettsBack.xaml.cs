/*
 * Exports a non-shared card layout that limits itself to the Type14 capture profile and exposes
 * PrintDate from CardPrintSettings imported by MEF. The settings are held statically, so an import
 * on any instance is seen by all.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts.Enums;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Printing.Layouts
{
	/// <summary>
	/// Interaction logic for MassachusettsBack.xaml
	/// </summary>
	[Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class MassachusettsBack : UserControl, ICardLayout, INotifyPropertyChanged
	{
		/// <summary>
		/// A static field belongs to its declaring class, so this value is not shared with
		/// MassachusettsFront or other layouts.
		/// </summary>
		private static CardPrintSettings? _cardPrintSettings;

		public bool PrintVisible { get; set; } = true;

		public MassachusettsBack()
		{
			InitializeComponent();
		}

		public string CardName => "Massachusetts Back";
		public int Order => 100;
		public float CardWidth => (float)8;
		public float CardHeight => (float)8;
		public bool ScanVisible => true;
		public bool IsTransactionTypeSpecific => false;
		public List<string> TypeOfTransactions => null;
		public CaptureProfile[] CaptureProfiles => new CaptureProfile[] { CaptureProfile.Type14 };

		[Import]
		public CardPrintSettings? CardPrintSettings
		{
			get => _cardPrintSettings;
			set => _cardPrintSettings = value;
		}

		/// <summary>
		/// True whenever no CardPrintSettings has been imported.
		/// </summary>
		public bool PrintDate => CardPrintSettings?.PrintDate ?? true;

		public event PropertyChangedEventHandler? PropertyChanged;

		/// <summary>
		/// Notifies listeners that PrintDate may have changed when the DataContext changes.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PrintDate"));
		}
	}
}
