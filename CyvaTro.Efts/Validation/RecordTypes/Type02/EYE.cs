/*
 * Declares the single-column EYE field, which is checked against a predefined value set and has a
 * one-value length.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class EYE : FieldValidation
    {
        #region Constructors

        public EYE()
        {
            this.Field = "EYE";
            this.RecordNumber = 31;
            this.Columns = [
                new EYE.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "EYE";
                this.Name = Props.Efts.EYE_Name;
                this.Length = new MinMax(3);
                this.Description = Props.Efts.EYE_Description;
                // As in CTZ, no CharType is set. The bare name AllowableValues reaches the
                // validation namespace because this code sits inside CyvaTro.Efts.Validation.
                this.Values = new AllowableValues.EYE_Values();
            }
        }

        #endregion
    }
}
