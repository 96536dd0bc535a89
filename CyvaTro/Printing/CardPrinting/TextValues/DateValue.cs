/*
 * Base class for date fields. It accepts a TextField only if the field has a DateFormat and passes
 * the base match. GetText reformats the raw value when the column's validation has CharType "D":
 * it parses with that column's DateFormat, or "yyyyMMdd" if none is given, and outputs the date in
 * the field's DateFormat. Values that fail to parse, or columns that are not of type "D", come
 * back as read.
 */
using System;
using System.Globalization;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.TextValues
{
    class DateValue : TextValue
    {
        public override int Priority => 9;

        public override bool IsFeature(TextField element, PrintingOptions printingOptions)
        {
            if (string.IsNullOrEmpty(element.DateFormat)) return false;
            return base.IsFeature(element, printingOptions);
        }

        public override string GetText(TextField textField, EftsFile efts)
        {
            string text = base.GetText(textField, efts);
            if (string.IsNullOrEmpty(text)) return text;

            var columnValidation = textField.GetColumnValidation(efts, RecordType.Demographics);
            if (columnValidation?.CharType == "D")
            {
                var inputFormat = columnValidation.DateFormat;
                if (string.IsNullOrWhiteSpace(inputFormat))
                    inputFormat = "yyyyMMdd";

                // The parse is exact and culture-invariant. For example, "19850214" with the
                // default input format and a field format of "dd-MM-yyyy" gives "14-02-1985",
                // while any extra characters make parsing fail and the raw text is returned.
                if (DateTime.TryParseExact(text, inputFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate))
                {
                    return parsedDate.ToString(textField.DateFormat);
                }
            }

            return text;
        }
    }
}
