/*
 * Describes field HGT as a single alphanumeric column of length 3 whose content check is handed to
 * a Height rule on top of the column's own type and length settings.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Rules;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class HGT : FieldValidation
    {
        public HGT()
        {
            Field = "HGT";
            RecordNumber = 27;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "HGT";
                Name = Properties.Efts.HGT_Name;
                CharType = "AN";
                Length = new(3);
                Description = Properties.Efts.HGT_Description;
                Rules = 
                [
                    new Height(this, "400", "711", true),
                ];
            }
        }
    }
}
