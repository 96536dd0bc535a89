/*
 * Describes the SRC field of the Photograph record, numbered 4. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent, allowing an "AN" value
 * of 9 to 20 characters.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    public class SRC : Serialization.FieldValidation
    {
        public SRC() : base()
        {
            this.Field = "SRC";
            this.RecordType = Enums.RecordType.Photograph;
            this.RecordNumber = 4;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this),
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "SRC";
                this.Name = Properties.Efts.Type10_SRC_Name;
                this.CharType = "AN";
                // This is the only range here with a floor above 3, so an 8-character value falls
                // below it.
                this.Length = new MinMax(9, 20, false);
                this.Description = Properties.Efts.Type10_SRC_Description;
            }
        }
    }
}
