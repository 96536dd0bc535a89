/*
 * Describes the VLL field of the Signature record, numbered 7. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent, allowing a numeric
 * value of 1 to 5 characters.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type08
{
    public class VLL : Serialization.FieldValidation
    {
        public VLL() : base()
        {
            this.Field = "VLL";
            this.RecordType = Enums.RecordType.Signature;
            this.RecordNumber = 7;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                 new Column(this)
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "VLL";
                this.Name = Properties.Efts.Type08_VLL_Name;
                this.CharType = "N";
                // These bounds differ from the Photograph VLL class, which uses 3 to 4. The two
                // classes share a name but sit in separate namespaces.
                this.Length = new MinMax(1, 5, false);
                this.Description = Properties.Efts.Type08_VLL_Description;
            }
        }
    }
}
