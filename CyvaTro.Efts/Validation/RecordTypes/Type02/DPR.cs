/*
 * Declares the single-column DPR field, a date-type column with both an explicit format and an
 * explicit length.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class DPR : FieldValidation
    {
        #region Constructors

        public DPR()
        {
            this.Field = "DPR";
            this.RecordNumber = 38;
            this.Columns = [
                new DPR.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "DPR";
                this.Name = Props.Efts.DPR_Name;
                this.CharType = "D";
                this.Description = Props.Efts.DPR_Description;
                // yyyyMMdd always yields eight characters, which matches the MinMax(8) length set
                // next; keep the two in step if either changes.
                this.DateFormat = "yyyyMMdd";
                this.Length = new MinMax(8);
            }
        }

        #endregion
    }
}
