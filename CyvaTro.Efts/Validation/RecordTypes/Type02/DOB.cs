/*
 * Declares the single-column DOB field as a date-type column with a date format and an age range.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class DOB : FieldValidation
    {
        #region Constructors

        public DOB()
        {
            this.Field = "DOB";
            this.RecordNumber = 22;
            this.Columns = [
                new DOB.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "DOB";
                this.Name = Props.Efts.DOB_Name;
                this.CharType = "D";
                // DOB is the only column in this group that sets Age, here from 5 to 99. No Length
                // is set, unlike DPR, which pairs the same format with MinMax(8).
                this.Age = new MinMax(5, 99);
                this.Description = Props.Efts.DOB_Description;
                // In .NET, yyyyMMdd means a four-digit year, a two-digit month and a two-digit day
                // with no separators, eight characters in all.
                this.DateFormat = "yyyyMMdd";
            }
        }

        #endregion
    }
}
