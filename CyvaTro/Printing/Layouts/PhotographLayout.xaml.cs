/*
 * Exports a photograph page as a MEF card layout sized 8.5 by 11 at order 100. It is not offered
 * for scanning and carries no transaction-type or capture-profile restriction.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Layouts
{
    /// <summary>
    /// Interaction logic for PhotographLayout.xaml
    /// </summary>
    [Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PhotographLayout : UserControl, ICardLayout
    {
        public PhotographLayout()
        {
            InitializeComponent();
        }
        public string CardName => "Photograph";

        public int Order => 100;

        public float CardWidth => 8.5f;

        public float CardHeight => 11f;

        public bool ScanVisible => false;

        /// <summary>
        /// Has no initializer, so the page starts excluded from printing until a host sets it.
        /// </summary>
        public bool PrintVisible { get; set; }

        public bool IsTransactionTypeSpecific => false;

        public List<string> TypeOfTransactions => null;

        public CyvaTro.Efts.Enums.CaptureProfile[]? CaptureProfiles => null;
    }
}
