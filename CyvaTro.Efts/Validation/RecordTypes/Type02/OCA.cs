/*
 * Defines field OCA as one alphanumeric column with UpperCase set and a Length built from 1 and
 * 20, with no extra rules or value list.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class OCA : FieldValidation
    {
        public OCA()
        {
            Field = "OCA";
            RecordNumber = 9;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "OCA";
                Name = Properties.Efts.OCA_Name;
                CharType = "AN";
                // OCA, MNU and PHT are the fields in this group that set UpperCase.
                UpperCase = true;
                Length = new(1, 20, false);
                Description = Properties.Efts.OCA_Description;
            }
        }
    }
}
