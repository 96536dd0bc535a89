/*
 * Describes the TVPS field of the Photograph record, numbered 10. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent, allowing a numeric
 * value of 1 to 4 characters.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    public class TVPS : Serialization.FieldValidation
    {
        public TVPS() : base()
        {
            this.Field = "TVPS";
            this.RecordType = Enums.RecordType.Photograph;
            this.RecordNumber = 10;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this),
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "TVPS";
                this.Name = Properties.Efts.Type10_TVPS_Name;
                this.CharType = "N";
                // These bounds match THPS, numbered 9, so the two fields accept the same lengths.
                this.Length = new MinMax(1, 4, false);
                this.Description = Properties.Efts.Type10_TVPS_Description;
            }
        }
    }
}
