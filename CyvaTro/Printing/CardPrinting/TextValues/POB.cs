/*
 * Reads the POB value through the base TextValue. With Formatting "Description", a value that is a
 * key in PlaceOfBirthTable.List is replaced by its entry; any other value, including null or
 * empty, is returned as read.
 */
using CyvaTro.Efts;
using CyvaTro.Efts.Validation.Tables;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class POB : TextValue
    {
        public override string Mnemonic => "POB";

        public override int Priority => 1;

        public override string GetText(TextField textField, EftsFile efts)
        {
            var text = base.GetText(textField, efts);
            if (string.IsNullOrEmpty(text)) return text;

            if (textField.Formatting == "Description")
            {
                if (PlaceOfBirthTable.List.ContainsKey(text))
                    return PlaceOfBirthTable.List[text];
            }

            return text;
        }
    }
}
