/*
 * Declares the single-column FBI field, an AN text column of 1 to 9 characters with the UpperCase
 * flag set.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class FBI : FieldValidation
    {
        #region Constructors

        public FBI()
        {
            this.Field = "FBI";
            this.RecordNumber = 14;
            this.Columns = [
                new FBI.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "FBI";
                this.Name = Props.Efts.FBI_Name;
                this.CharType = "AN";
                // FBI shares UpperCase and the 1 to 9 range with CRI, but uses the AN type code
                // where CRI uses ANS.
                this.UpperCase = true;
                this.Length = new MinMax(1, 9);
                this.Description = Props.Efts.FBI_Description;
            }
        }

        #endregion
    }
}
