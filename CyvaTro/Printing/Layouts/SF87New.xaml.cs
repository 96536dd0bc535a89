/*
 * Exports the SF87 (REV. October 2019) fingerprint card as an 8 by 8 MEF layout that can be
 * scanned and printed, and exposes PrintDate for its XAML. The imported CardPrintSettings is held
 * in a static field shared by all SF87NEW instances, independent of the one in SF87.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Printing.Layouts
{
    /// <summary>
    /// Interaction logic for SF87 (REV. October 2019).xaml
    /// </summary>
    [Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SF87NEW : UserControl, ICardLayout, INotifyPropertyChanged
    {
		/// <summary>
		/// Shared by every SF87NEW instance, so a later import replaces the settings that earlier
		/// instances read.
		/// </summary>
		private static CardPrintSettings _cardPrintSettings;
		
		public SF87NEW()
        {
            InitializeComponent();
        }
		public string CardName => "SF87 (REV. October 2019)";

        public int Order => 100;

        public float CardWidth => 8;

        public float CardHeight => 8;

        public bool ScanVisible => true;

        public bool PrintVisible { get; set; } = true;

        public bool IsTransactionTypeSpecific => false;

        public List<string> TypeOfTransactions => null;

        public CyvaTro.Efts.Enums.CaptureProfile[]? CaptureProfiles => null;

		[Import]
		public CardPrintSettings CardPrintSettings
		{ 
			get => _cardPrintSettings;
			set => _cardPrintSettings = value;
		}
		/// <summary>
		/// Falls back to true when no CardPrintSettings has been imported, so the date prints by
		/// default.
		/// </summary>
		public bool PrintDate => CardPrintSettings?.PrintDate ?? true;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanged for PrintDate on each data context change, so bound elements
		/// reread the current shared settings.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PrintDate)));
		}
	}
}
