/*
 * Declares the single-column ESI field, an ANS text column with a resource name and description.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class ESI : FieldValidation
    {
        #region Constructors

        public ESI()
        {
            this.Field = "ESI";
            this.RecordNumber = 2037;
            this.Columns = [
                new ESI.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "ESI";
                this.Name = Props.Efts.ESI_Name;
                this.CharType = "ANS";
                // The length runs from 1 to 50, so an empty value falls below the lower bound of 1
                // and a 51-character value exceeds the upper one.
                this.Length = new MinMax(1, 50);
                this.Description = Props.Efts.ESI_Description;
            }
        }

        #endregion
    }
}
