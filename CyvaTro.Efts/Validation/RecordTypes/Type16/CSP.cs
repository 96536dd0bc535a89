/*
 * Describes the CSP field of UserDefined records as one column, also called CSP, whose value must
 * come from a list of six codes of three or four characters, each paired with an Efts resource
 * text.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class CSP : FieldValidation
    {
        public CSP()
        {
            Field = "CSP";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 13;
            // Unlike AMP, the field itself gets no Name, Description or Occurrences here, and its
            // texts are set only on the column.
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "CSP";
                Name = Efts.Type16_CSP_Name;
                // MinMax(3, 4) fits every listed code: "UNK", "RGB" and "YCC" have three
                // characters, and "GRAY", "SRGB" and "SYCC" have four.
                Length = new MinMax(3, 4);
                Values = new Serialization.AllowableValues
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new AllowableValueCollection
                    {
                        new AllowableValueLine("UNK", Efts.Type16_CSP_Values_0),
                        new AllowableValueLine("GRAY", Efts.Type16_CSP_Values_1),
                        new AllowableValueLine("RGB", Efts.Type16_CSP_Values_2),
                        new AllowableValueLine("SRGB", Efts.Type16_CSP_Values_3),
                        new AllowableValueLine("YCC", Efts.Type16_CSP_Values_4),
                        new AllowableValueLine("SYCC", Efts.Type16_CSP_Values_5)
                    }
                };
                Description = Efts.Type16_CSP_Description;
            }
        }
    }
}
