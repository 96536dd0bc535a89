/*
 * Ignores the file and returns today's local date in the field's DateFormat. It keeps DateValue's
 * match, so the field must have a DateFormat.
 */
using System;
using CyvaTro.Efts;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class Today : DateValue
    {
        public override string Mnemonic => "Date";

        public override int Priority => 1;

        public override string GetText(TextField textField, EftsFile efts)
        {
            return DateTime.Today.ToString(textField.DateFormat);
        }
    }
}
