/*
 * Defines field MIL as one column described only by a required list of five single-letter keys,
 * each paired with a resource text.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class MIL : FieldValidation
    {
        public MIL()
        {
            Field = "MIL";
            RecordNumber = 42;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "MIL";
                Name = Properties.Efts.MIL_Name;
                // Unlike most sibling columns, no CharType or Length is set, so the Values list is
                // the only content setting here.
                Description = Properties.Efts.MIL_Description;
                Values = new()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection =
                    [
                        ["A", Properties.Efts.MIL_Army],
                        ["F", Properties.Efts.MIL_AirForce],
                        ["N", Properties.Efts.MIL_Navy],
                        ["M", Properties.Efts.MIL_Marines],
                        ["G", Properties.Efts.MIL_CoastGuard],
                    ],
                };
            }
        }
    }
}
