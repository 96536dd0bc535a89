/*
 * Declares the single-column EAD field, an ANS text column of 1 to 120 characters that is marked
 * Multiline.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class EAD : FieldValidation
    {
        #region Constructors

        public EAD()
        {
            this.Field = "EAD";
            this.RecordNumber = 39;
            this.Columns = [
                new EAD.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "EAD";
                this.Name = Props.Efts.EAD_Name;
                this.CharType = "ANS";
                this.Length = new MinMax(1, 120);
                this.Description = Props.Efts.EAD_Description;
                // Only EAD and ERS set Multiline. Both are ANS columns, but EAD caps the length at
                // 120, while ERS gives no numeric upper bound.
                this.Multiline = true;
            }
        }

        #endregion
    }
}
