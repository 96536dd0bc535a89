/*
 * Builds one line from Demographic fields 910, 911 and 913 as "a, b  c", with two spaces before
 * the last part, ignoring the field's own value and Formatting.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class FirmCityStatePostal : TextValue
    {
        public override string Mnemonic => "FirmCityStatePostal";

        public override int Priority => 1;

        public override string GetText(TextField textField, EftsFile efts)
        {
            return string.Format($"{efts.Demographic.Get(910)}, {efts.Demographic.Get(911)}  {efts.Demographic.Get(913)}");
        }
    }
}
