/*
 * Defines field ICO as one free-text ANS column using the same three-argument Length form as
 * sibling free-text fields such as MSG.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class ICO : FieldValidation
    {
        public ICO()
        {
            Field = "ICO";
            RecordNumber = 56;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "ICO";
                Name = Properties.Efts.ICO_Name;
                CharType = "ANS";
                Length = new(1, 1000, false);
                Description = Properties.Efts.ICO_Description;
                // Among the fields in this group, only ICO sets Multiline.
                Multiline = true;
            }
        }
    }
}
