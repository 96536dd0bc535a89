/*
 * Defines field IDC, RecordNumber 2, as a single numeric column built with the one-argument Length
 * form that HAI and HGT also use.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class IDC : FieldValidation
    {
        public IDC()
        {
            Field = "IDC";
            RecordNumber = 2;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "IDC";
                Name = Properties.Efts.IDC_Name;
                // CharType "N" is shared with LEN and NDR.
                CharType = "N";
                Length = new(2);
                Description = Properties.Efts.IDC_Description;
            }
        }
    }
}
