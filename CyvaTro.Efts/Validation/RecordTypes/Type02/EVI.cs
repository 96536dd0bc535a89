/*
 * Declares the single-column EVI field, a column of type N with a 4 to 24 length range.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class EVI : FieldValidation
    {
        #region Constructors

        public EVI()
        {
            this.Field = "EVI";
            this.RecordNumber = 2035;
            this.Columns = [
                new EVI.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "EVI";
                this.Name = Props.Efts.EVI_Name;
                this.CharType = "N";
                // These are the same bounds as BSI in BIE: a 3-character value falls short, and a
                // 25-character value runs over.
                this.Length = new MinMax(4, 24);
                this.Description = Props.Efts.EVI_Description;
            }
        }

        #endregion
    }
}
