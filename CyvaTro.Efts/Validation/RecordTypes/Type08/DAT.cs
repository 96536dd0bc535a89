/*
 * Describes the DAT field of the Signature record, numbered 8. The outer class sets the tag,
 * record type and record number, then adds one Column with itself as parent, which carries the
 * name, description and character rules.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type08
{
    public class DAT : Serialization.FieldValidation
    {
        public DAT() : base()
        {
            this.Field = "DAT";
            this.RecordType = Enums.RecordType.Signature;
            this.RecordNumber = 8;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                 new Column(this)
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "DAT";
                this.Name = Properties.Efts.Type08_DAT_Name;
                // The CharType is "ANS", where every other Signature field shown uses "N". The
                // length has a floor of 1 and a null upper bound.
                this.CharType = "ANS";
                this.Length = new MinMax(1, null, false);
                this.Description = Properties.Efts.Type08_DAT_Description;
            }
        }
    }
}
