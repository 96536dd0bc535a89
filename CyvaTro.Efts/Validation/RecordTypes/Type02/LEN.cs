/*
 * Defines field LEN, RecordNumber 1, as one numeric column whose Length uses the three-argument
 * form with 2 and 7.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class LEN : FieldValidation
    {
        public LEN()
        {
            Field = "LEN";
            // RecordNumber 1 is the lowest in this group, one below IDC.
            RecordNumber = 1;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "LEN";
                Name = Properties.Efts.LEN_Name;
                CharType = "N";
                Length = new(2, 7, false);
                Description = Properties.Efts.LEN_Description;
            }
        }
    }
}
