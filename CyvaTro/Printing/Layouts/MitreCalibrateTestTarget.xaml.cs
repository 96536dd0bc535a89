/*
 * Exports a calibration test target as a MEF card layout: a letter-size 8.5 by 11 page at order
 * 100. It is hidden from scanning and not tied to any transaction type or capture profile.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Layouts
{
    // Interaction logic for Mitre Calibrate Test Target.xaml
    [Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class Mitre_Calibrate_Test_Target : UserControl, ICardLayout
    {
        public Mitre_Calibrate_Test_Target()
        {
            InitializeComponent();
        }
        public string CardName => "Calibrate Test Target";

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
