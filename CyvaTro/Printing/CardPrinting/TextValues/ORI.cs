/*
 * Returns null when the transaction's ORI equals the literal compared here; otherwise it returns
 * the base value.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.Controls;
using CyvaTro.Printing.CardPrinting.Abstract;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class ORI : TextValue
    {
        public override string Mnemonic => "ORI";

        public override int Priority => 1;

        public override string GetText(TextField textField, EftsFile efts)
        {
            if (efts.Transaction.ORI == "CYVATRO") return null;
            return base.GetText(textField, efts);
        }
    }
}
