/*
 * A date field that returns an empty string unless CardPrintSettings.PrintDate is set. It matches
 * on Mnemonic "DPR" alone, replacing DateValue's DateFormat requirement, so a DPR field without a
 * DateFormat is still handled.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class DPR : DateValue
    {
        public override string Mnemonic => "DPR";

        public override int Priority => 1;

        public override bool IsFeature(TextField textField, PrintingOptions printingOptions)
        {
            return textField.Mnemonic == "DPR";
        }

        public override string GetText(TextField textField, EftsFile efts)
        {
            if (!CardPrintSettings.PrintDate) return string.Empty;

            return base.GetText(textField, efts);
        }
    }
}
