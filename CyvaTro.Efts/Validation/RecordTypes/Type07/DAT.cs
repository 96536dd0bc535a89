/*
 * Describes the DAT field of the FingerprintsType7 record: the outer class sets the tag, record
 * type and record number, then adds one Column with itself as parent. That column carries the
 * name, description and character rules.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type07
{
    public class DAT : Serialization.FieldValidation
    {
        public DAT() : base()
        {
            this.Field = "DAT";
            this.RecordType = Enums.RecordType.FingerprintsType7;
            this.RecordNumber = 9;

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
                this.Name = Properties.Efts.Type07_DAT_Name;
                this.CharType = "N";
                // The length range starts at 1 and has a null upper bound, while the other
                // length-bearing fields here all give a numeric cap.
                this.Length = new MinMax(1, null, false);
                this.Description = Properties.Efts.Type07_DAT_Description;
            }
        }
    }
}
