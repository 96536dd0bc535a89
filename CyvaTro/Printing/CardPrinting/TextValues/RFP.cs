/*
 * Returns an empty string unless CardPrintSettings.PrintReason is set, and matches only on
 * Mnemonic "RFP". Otherwise it returns the base value, except that "Print Only" or "Print Card
 * Only", compared case-insensitively under the current culture, yield null rather than empty.
 */
using System;
using CyvaTro.Efts;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class RFP : TextValue
    {
        public override string Mnemonic => "RFP";

        public override int Priority => 1;

        public override bool IsFeature(TextField element, PrintingOptions printingOptions)
        {
            return element.Mnemonic == "RFP";
        }

        public override string GetText(TextField textField, EftsFile efts)
        {
            if (!CardPrintSettings.PrintReason) return string.Empty;

            var text = base.GetText(textField, efts);
            if (string.IsNullOrEmpty(text)) return text;

            if ((string.Equals(text, "Print Only", StringComparison.CurrentCultureIgnoreCase)) ||
                (string.Equals(text, "Print Card Only", StringComparison.CurrentCultureIgnoreCase)))
                return null;

            return text;
        }
    }
}
