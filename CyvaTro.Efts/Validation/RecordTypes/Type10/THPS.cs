/*
 * Describes the THPS field of the Photograph record, numbered 9. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent, allowing a numeric
 * value of 1 to 4 characters.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    public class THPS : Serialization.FieldValidation
    {
        /// <summary>
        /// tag THPS
        /// </summary>
        public THPS() : base()
        {
            this.Field = "THPS";
            this.RecordType = Enums.RecordType.Photograph;
            this.RecordNumber = 9;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this),
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "THPS";
                this.Name = Properties.Efts.Type10_THPS_Name;
                this.CharType = "N";
                // The TVPS field, numbered 10, uses the same bounds, so values from "1" up to
                // "9999" fit either.
                this.Length = new MinMax(1, 4, false);
                this.Description = Properties.Efts.Type10_THPS_Description;
            }
        }
    }
}
