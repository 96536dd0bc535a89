/*
 * Describes the IDC field of the Signature record, numbered 2. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent. That column allows a
 * numeric value of 1 to 2 characters, so "7" and "99" fit the length range while "100" does not.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type08
{
    public class IDC : Serialization.FieldValidation
    {
        public IDC() : base()
        {
            this.Field = "IDC";
            this.RecordType = Enums.RecordType.Signature;
            this.RecordNumber = 2;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                 new Column(this)
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "IDC";
                this.Name = Properties.Efts.Type08_IDC_Name;
                this.CharType = "N";
                this.Length = new MinMax(1, 2, false);
                this.Description = Properties.Efts.Type08_IDC_Description;
            }
        }
    }
}
