/*
 * Declares the ASL field as two columns, DOO and AOL, each built with this field as its parent and
 * given a character-type code, resource name and description.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class ASL : FieldValidation
    {
        #region Constructors

        public ASL()
        {
            this.Field = "ASL";
            this.RecordNumber = 47;
            this.Name = Props.Efts.ASL_Name;
            this.Description = Props.Efts.ASL_Description;
            // The field sets no Occurrences, so whatever the base FieldValidation holds applies.
            this.Columns = [
                new ASL.DOO(this),
                new ASL.AOL(this),
            ];
        }

        #endregion

        #region Nested types

        public class AOL : ColumnValidation
        {
            public AOL(FieldValidation parent) : base(parent)
            {
                this.Column = "AOL";
                this.Name = Props.Efts.ASL_AOL_Name;
                this.CharType = "ANS";
                // The length range 1 to 300 is the same one CSL uses for its COL and CPL columns.
                this.Length = new MinMax(1, 300);
                this.Description = Props.Efts.ASL_AOL_Description;
            }
        }

        public class DOO : ColumnValidation
        {
            public DOO(FieldValidation parent) : base(parent)
            {
                this.Column = "DOO";
                this.Name = Props.Efts.ASL_DOO_Name;
                // DOO has a date-type code but sets no DateFormat or Length here, unlike DOB and
                // DPR, so those properties keep the values the base class gives them.
                this.CharType = "D";
                this.Description = Props.Efts.ASL_DOO_Description;
            }
        }

        #endregion
    }
}
