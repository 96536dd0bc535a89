/*
 * Describes the LEN field of the Signature record, numbered 1, the lowest of the Signature field
 * numbers here. The outer class sets the tag, record type and record number and adds one Column
 * with itself as parent. That column allows a numeric value of 1 to 4 characters.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type08
{
    public class LEN : Serialization.FieldValidation
    {
        public LEN() : base()
        {
            this.Field = "LEN";
            this.RecordType = Enums.RecordType.Signature;
            this.RecordNumber = 1;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                 new Column(this)
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "LEN";
                this.Name = Properties.Efts.Type08_LEN_Name;
                this.CharType = "N";
                this.Length = new MinMax(1, 4, false);
                this.Description = Properties.Efts.Type08_LEN_Description;
            }
        }
    }
}
