/*
 * Declares the single-column DTR field, a column of type N with a one-value MinMax length of 16.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class DTR : FieldValidation
    {
        #region Constructors

        public DTR()
        {
            this.Field = "DTR";
            this.RecordNumber = 2068;
            this.Columns = [
                new DTR.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "DTR";
                this.Name = Props.Efts.DTR_Name;
                this.CharType = "N";
                // This is one of the one-value lengths in this group, alongside 2 for CTZ and AMP,
                // 3 for EYE, 8 for DPR and 9 for CRN.
                this.Length = new MinMax(16);
                this.Description = Props.Efts.DTR_Description;
            }
        }

        #endregion
    }
}
