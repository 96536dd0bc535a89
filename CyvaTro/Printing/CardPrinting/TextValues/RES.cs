/*
 * Reads the base value and passes it through the injected IAddressFormatService's
 * CorrectNebraskaStateAbbreviation, with no other change. There is no empty or null check here, so
 * that service receives whatever the base returns.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts;
using CyvaTro.Printing.Controls;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class RES : TextValue
    {
        private readonly IAddressFormatService _addressFormatService;

        [ImportingConstructor]
        public RES(IAddressFormatService addressFormatService)
        {
            _addressFormatService = addressFormatService;
        }

        public override string Mnemonic => "RES";

        public override int Priority => 1;

        public override string GetText(TextField textField, EftsFile efts)
        {
            var text = base.GetText(textField, efts);
            return _addressFormatService.CorrectNebraskaStateAbbreviation(text);
        }
    }
}
