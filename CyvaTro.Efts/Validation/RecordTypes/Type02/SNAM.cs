/*
 * Declares field 2008 as one column of type AS, three to fifty characters long. Comma, hyphen and
 * space are allowed as extra characters.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class SNAM : Serialization.FieldValidation
    {
        public SNAM() : base()
        {
            Field = "SNAM";
            RecordNumber = 2008;
            Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this)
            };
        }

        public new class Column : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "SNAM";
                Name = Properties.Efts.SNAM_Name;
                CharType = "AS";
                // The three extra characters are comma, hyphen and space, so a value such as
                // "Lee-Ray, Jo" fits.
                SpecialChars = ",- ";
                // A two-letter value such as "Li" is too short for this column.
                Length = new(min: 3, max: 50);
                Description = Properties.Efts.SNAM_Description;
            }
        }
    }
}
