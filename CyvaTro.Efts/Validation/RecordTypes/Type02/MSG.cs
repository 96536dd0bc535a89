/*
 * Defines field MSG as one ANS free-text column configured with the same Length arguments as ICO,
 * but without Multiline.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class MSG : FieldValidation
    {
        public MSG()
        {
            Field = "MSG";
            RecordNumber = 60;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "MSG";
                Name = Properties.Efts.MSG_Name;
                CharType = "ANS";
                // The upper value 1000 is the largest in this group and is shared only with ICO.
                Length = new(1, 1000, false);
                Description = Properties.Efts.MSG_Description;
            }
        }
    }
}
