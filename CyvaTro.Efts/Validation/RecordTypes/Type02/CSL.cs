/*
 * Declares the three-column CSL field. The constructor builds CDD, COL and CPL validators, each
 * taking this field as parent, and gives every column a resource name and description. CDD is a
 * date-type column, while COL and CPL share the ANS type and a 1 to 300 length range.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class CSL : FieldValidation
    {
        #region Constructors

        public CSL()
        {
            this.Field = "CSL";
            this.RecordNumber = 51;
            this.Name = Props.Efts.CSL_Name;
            this.Description = Props.Efts.CSL_Description;
            // The array order CDD, COL, CPL matches the order in which the nested classes are
            // declared.
            this.Columns = [
                new CSL.CDD(this),
                new CSL.COL(this),
                new CSL.CPL(this),
            ];
        }

        #endregion

        #region Nested types

        public class CDD : ColumnValidation
        {
            public CDD(FieldValidation parent) : base(parent)
            {
                this.Column = "CDD";
                this.Name = Props.Efts.CSL_CDD_Name;
                // No DateFormat or Length is set, so these properties keep whatever the base
                // ColumnValidation provides.
                this.CharType = "D";
                this.Description = Props.Efts.CSL_CDD_Description;
            }
        }

        public class COL : ColumnValidation
        {
            public COL(FieldValidation parent) : base(parent)
            {
                this.Column = "COL";
                this.Name = Props.Efts.CSL_COL_Name;
                this.CharType = "ANS";
                this.Length = new MinMax(1, 300);
                this.Description = Props.Efts.CSL_COL_Description;
            }
        }

        public class CPL : ColumnValidation
        {
            public CPL(FieldValidation parent) : base(parent)
            {
                this.Column = "CPL";
                this.Name = Props.Efts.CSL_CPL_Name;
                this.CharType = "ANS";
                // COL and CPL set identical type and length rules; only their codes, names and
                // descriptions differ.
                this.Length = new MinMax(1, 300);
                this.Description = Props.Efts.CSL_CPL_Description;
            }
        }

        #endregion
    }
}
