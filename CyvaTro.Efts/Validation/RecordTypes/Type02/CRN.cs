/*
 * Declares the single-column CRN field, an AN-type column given a one-value MinMax length and a
 * resource description.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class CRN : FieldValidation
    {
        #region Constructors

        public CRN()
        {
            this.Field = "CRN";
            this.RecordNumber = 85;
            this.Columns = [
                new CRN.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "CRN";
                this.Name = Props.Efts.CRN_Name;
                this.CharType = "AN";
                // A single value is passed where CRI and FBI pass a pair, for example 9 here
                // against (1, 9) there; how a one-argument MinMax bounds the length is decided
                // inside MinMax.
                this.Length = new MinMax(9);
                this.Description = Props.Efts.CRN_Description;
            }
        }

        #endregion
    }
}
