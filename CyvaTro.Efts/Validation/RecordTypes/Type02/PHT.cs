/*
 * Defines field PHT as one upper-case column whose value list is a required single key "Y",
 * labelled with a shared Yes resource and with no CharType or Length set.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class PHT : FieldValidation
    {
        public PHT()
        {
            Field = "PHT";
            RecordNumber = 36;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "PHT";
                Name = Properties.Efts.PHT_Name;
                UpperCase = true;
                Description = Properties.Efts.PHT_Description;
                Values = new()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection =
                    [
                        ["Y", global::CyvaTro.Efts.Properties.Resources.Yes],
                    ],
                };
            }
        }
    }
}
