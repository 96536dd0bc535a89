/*
 * Exports the New Jersey applicant card as a MEF card layout: an 8 by 8 card at order 100, offered
 * for both scanning and printing. It applies to every transaction type, since it is not
 * type-specific and lists no capture profiles.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Layouts
{
	// Interaction logic for New Jersey.xaml
	[Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class NewJersey : UserControl, ICardLayout
	{
		public NewJersey()
		{
			InitializeComponent();
		}
		public string CardName => "New Jersey State Applicant";

        public int Order => 100;

        public float CardWidth => 8;

        public float CardHeight => 8;

        public bool ScanVisible => true;

        /// <summary>
        /// Starts true, but a host can still set it to hide the card.
        /// </summary>
        public bool PrintVisible { get; set; } = true;

        public bool IsTransactionTypeSpecific => false;

        public List<string> TypeOfTransactions => null;

        public CyvaTro.Efts.Enums.CaptureProfile[]? CaptureProfiles => null;
	}
}
