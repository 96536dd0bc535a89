/*
 * Two exported card layouts make up the Ohio demographic card, and this is the back side. MEF
 * exports it as an ICardLayout with NonShared creation, so every import gets a new control. Its
 * fixed values mark it as scan-visible and not tied to any transaction type.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Demographics.Ohio.Layouts
{
	/// <summary>
	/// Interaction logic for OhioBack.xaml
	/// </summary>
	[Export(typeof(ICardLayout))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public partial class OhioBack : UserControl, ICardLayout
	{
        /// <summary>
        /// This is the only settable member. It starts true.
        /// </summary>
        public bool PrintVisible { get; set; } = true;

        public OhioBack()
		{
			this.InitializeComponent();
		}

        public string CardName
        {
            get { return "Ohio Back"; }
        }

        public int Order
        {
            get { return 100; }
        }
        public float CardWidth
        {
            get { return 8; }
        }

        public float CardHeight
        {
            get { return 8; }
        }

        public bool ScanVisible { get {  return true; } }
        public bool IsTransactionTypeSpecific { get { return false; } }
        /// <summary>
        /// These return null rather than empty. This is consistent with IsTransactionTypeSpecific
        /// returning false.
        /// </summary>
        public List<string> TypeOfTransactions { get {  return null; } }
        public CyvaTro.Efts.Enums.CaptureProfile[]? CaptureProfiles { get { return null; } }
	}
}
