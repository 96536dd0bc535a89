/*
 * Splits a nine-character value according to Formatting. For example, "123456789" gives "123" for
 * SOC1, "45" for SOC2 and "6789" for SOC3. Values of other lengths, or any other Formatting, are
 * returned whole.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.Controls;
using CyvaTro.Printing.CardPrinting.Abstract;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class SOC : TextValue
    {
        public override string Mnemonic => "SOC";

        public override int Priority => 1;

        public override string GetText(TextField textField, EftsFile efts)
        {
            var text = base.GetText(textField, efts);
            if (string.IsNullOrEmpty(text)) return text;
            if (text.Length != 9) return text;

            switch (textField.Formatting)
            {
                case "SOC1":
                    text = text?.Substring(0, 3);
                    break;
                case "SOC2":
                    text = text?.Substring(3, 2);
                    break;
                case "SOC3":
                    text = text?.Substring(5, 4);
                    break;
            }

            return text;
        }
    }
}
