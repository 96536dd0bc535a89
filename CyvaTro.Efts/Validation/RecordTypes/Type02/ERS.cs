/*
 * Declares the single-column ERS field, a Multiline ANS column with a minimum length and no
 * numeric maximum.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class ERS : FieldValidation
    {
        #region Constructors

        public ERS()
        {
            this.Field = "ERS";
            this.RecordNumber = 75;
            this.Columns = [
                new ERS.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "ERS";
                this.Name = Props.Efts.ERS_Name;
                this.CharType = "ANS";
                // null is passed as the upper bound, so only the lower bound of 4 is given; every
                // other two-value length in this group names both ends.
                this.Length = new MinMax(4, null);
                this.Description = Props.Efts.ERS_Description;
                this.Multiline = true;
            }
        }

        #endregion
    }
}
