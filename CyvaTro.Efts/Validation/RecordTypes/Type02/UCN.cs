/*
 * Declares field 14 as one column of type AN, one to nine characters long, with UpperCase set.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class UCN : Serialization.FieldValidation
    {
        public UCN() : base()
        {
            Field = "UCN";
            RecordNumber = 14;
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
                Column = "UCN";
                Name = Properties.Efts.UCN_Name;
                CharType = "AN";
                // With UpperCase set, a value such as "ab123" is treated in upper case.
                UpperCase = true;
                Length = new(min: 1, max: 9);
                Description = Properties.Efts.UCN_Description;
            }
        }
    }
}
