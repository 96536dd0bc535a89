/*
 * Describes the HLL field of the Signature record, numbered 6. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent, whose rules are a
 * numeric CharType and a length of 1 to 5.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type08
{
    public class HLL : Serialization.FieldValidation
    {
        public HLL() : base()
        {
            this.Field = "HLL";
            this.RecordType = Enums.RecordType.Signature;
            this.RecordNumber = 6;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                 new Column(this)
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "HLL";
                this.Name = Properties.Efts.Type08_HLL_Name;
                this.CharType = "N";
                // These bounds match those of the Signature VLL field, numbered 7.
                this.Length = new MinMax(1,5,false);
                this.Description = Properties.Efts.Type08_HLL_Description;
            }
        }
    }
}
