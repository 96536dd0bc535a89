/*
 * Declares field 23001 as one column of type ANS, seven to twenty-five characters long. Plus
 * signs, parentheses, hyphens, dots and spaces are allowed, so common phone formats pass the
 * character check.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling
{
    public class Phone : Serialization.FieldValidation
    {
        public Phone() : base()
        {
            Field = "Phone";
            RecordNumber = 23001;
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
                Column = "Phone";
                Name = Properties.Efts.Phone_Name;
                CharType = "ANS";
                // These six extra characters are the separators a phone value may contain.
                SpecialChars = "+()-. ";
                Length = new(min: 7, max: 25);

                Description = Properties.Efts.Phone_Description;
            }
        }
    }
}
