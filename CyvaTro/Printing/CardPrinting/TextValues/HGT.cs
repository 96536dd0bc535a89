/*
 * Splits a three-character value according to Formatting. "Height" turns "510" into 5' 10",
 * "HeightFeet" gives the first character, and "HeightInches" gives the last two. Values of any
 * other length, or any other Formatting, are returned unchanged.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class HGT : TextValue
    {
        public override string Mnemonic => "HGT";

        public override int Priority => 1;

        public override string GetText(TextField textField, EftsFile efts)
        {
            var text = base.GetText(textField, efts);
            if (string.IsNullOrEmpty(text)) return text;
            if (text.Length != 3) return text;

            switch (textField.Formatting)
            {
                case "Height":
                    text = $"{text.Substring(0, 1)}' {text.Substring(1, 2)}\"";
                    break;
                case "HeightFeet":
                    text = $"{text.Substring(0, 1)}";
                    break;
                case "HeightInches":
                    text = $"{text.Substring(1, 2)}";
                    break;
                default:
                    return text;
            }

            return text;
        }
    }
}
