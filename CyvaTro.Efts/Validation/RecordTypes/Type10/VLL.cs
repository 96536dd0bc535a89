/*
 * Describes the VLL field of the Photograph record, numbered 7. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent, allowing a numeric
 * value of 3 to 4 characters.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    public class VLL : Serialization.FieldValidation
    {
        public VLL() : base()
        {
            this.Field = "VLL";
            this.RecordType = Enums.RecordType.Photograph;
            this.RecordNumber = 7;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this),
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "VLL";
                this.Name = Properties.Efts.Type10_VLL_Name;
                this.CharType = "N";
                // A floor of 3 means "99" is too short and "100" is the smallest value that fits.
                // The Signature VLL class uses 1 to 5 instead.
                this.Length = new MinMax(3, 4, false);
                this.Description = Properties.Efts.Type10_VLL_Description;
            }
        }
    }
}
