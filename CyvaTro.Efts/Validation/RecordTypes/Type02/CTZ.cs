/*
 * Declares the single-column CTZ field, which is checked through a predefined value set rather
 * than a character-type code.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class CTZ : FieldValidation
    {
        #region Constructors

        public CTZ()
        {
            this.Field = "CTZ";
            this.RecordNumber = 21;
            this.Columns = [
                new CTZ.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "CTZ";
                this.Name = Props.Efts.CTZ_Name;
                this.Description = Props.Efts.CTZ_Description;
                this.Length = new MinMax(2);
                // Like EYE, this column sets no CharType and pairs a one-value length with a
                // value-set class from the validation AllowableValues namespace.
                this.Values = new AllowableValues.CTZ_Values();
            }
        }

        #endregion
    }
}
