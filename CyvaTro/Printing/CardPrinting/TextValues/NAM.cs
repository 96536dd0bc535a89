/*
 * Returns an empty string when CardPrintSettings.PrintName is off and matches only on Mnemonic
 * "NAM". A Formatting of "First", "Middle", "Last" or "GivenNames" takes that name part from
 * efts.Validation; any other Formatting falls back to the base TextValue reading.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class NAM : TextValue
    {
        public override string Mnemonic => "NAM";

        public override int Priority => 1;

        public override bool IsFeature(TextField element, PrintingOptions printingOptions)
        {
            return element.Mnemonic == "NAM";
        }

        public override string GetText(TextField textField, EftsFile efts)
        {
            if (!CardPrintSettings.PrintName) return string.Empty;

            string text;
            switch (textField.Formatting)
            {
                case "First":
                    text = efts.Validation.FirstName;
                    break;
                case "Middle":
                    text = efts.Validation.MiddleName;
                    break;
                case "Last":
                    text = efts.Validation.LastName;
                    break;
                case "GivenNames":
                    text = efts.Validation.GivenNames;
                    break;
                default:
                    text = base.GetText(textField, efts);
                    break;
            }

            return text;
        }
    }
}
