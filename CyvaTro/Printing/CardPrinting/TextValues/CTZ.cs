/*
 * Reads the CTZ value through the base TextValue. When the field's Formatting is "Description" and
 * CitizenshipTable.List has that value as a key, it returns the mapped entry instead; otherwise
 * the raw value, including null or empty, is returned unchanged.
 */
using CyvaTro.Efts;
using CyvaTro.Efts.Validation.Tables;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class CTZ : TextValue
    {
        public override string Mnemonic => "CTZ";

        public override int Priority => 1;

        public override string GetText(TextField textField, EftsFile efts)
        {
            var text = base.GetText(textField, efts);
            if (string.IsNullOrEmpty(text)) return text;

            if (textField.Formatting == "Description")
            {
                if (CitizenshipTable.List.ContainsKey(text))
                    return CitizenshipTable.List[text];
            }

            return text;
        }
    }
}
