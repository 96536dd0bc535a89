/*
 * Declares the BIA field as a single column of type N whose code matches the field code, with a
 * resource name and description.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class BIA : FieldValidation
    {
        #region Constructors

        public BIA()
        {
            this.Field = "BIA";
            this.RecordNumber = 2031;
            this.Columns = [
                new BIA.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "BIA";
                this.Name = Props.Efts.BIA_Name;
                this.CharType = "N";
                // With a 1 to 2 range, a value such as 7 or 12 passes the length bounds, while 123
                // has three characters and exceeds the upper bound.
                this.Length = new MinMax(1, 2);
                this.Description = Props.Efts.BIA_Description;
            }
        }

        #endregion
    }
}
