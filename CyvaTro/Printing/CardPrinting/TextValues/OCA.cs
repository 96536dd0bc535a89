/*
 * Returns the base value, but any value that starts with "INQ" yields null instead. StartsWith
 * with a single string argument uses a culture-sensitive comparison.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class OCA : TextValue
    {
        public override string Mnemonic => "OCA";

        public override int Priority => 1;

        public override string GetText(TextField textField, EftsFile efts)
        {
            var text = base.GetText(textField, efts);
            if (string.IsNullOrEmpty(text)) return text;

            if (text.StartsWith("INQ")) return null;
            
            return text;
        }
    }
}
