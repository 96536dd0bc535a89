/*
 * Declares the single-column CRI field, whose column takes ANS text of 1 to 9 characters with the
 * UpperCase flag set.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class CRI : FieldValidation
    {
        #region Constructors

        public CRI()
        {
            this.Field = "CRI";
            this.RecordNumber = 73;
            this.Columns = [
                new CRI.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "CRI";
                this.Name = Props.Efts.CRI_Name;
                this.CharType = "ANS";
                // UpperCase is set here and in FBI only; every other column in this group leaves
                // it at its base value.
                this.UpperCase = true;
                this.Length = new MinMax(1, 9);
                this.Description = Props.Efts.CRI_Description;
            }
        }

        #endregion
    }
}
