/*
 * Declares field 29 as one column of type N, exactly three characters wide, with a three-slot mask
 * and a range of 50 to 499.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class WGT : Serialization.FieldValidation
    {
        public WGT() : base()
        {
            Field = "WGT";
            RecordNumber = 29;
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
                Column = "WGT";
                Name = Properties.Efts.WGT_Name;
                Mask = "000";
                CharType = "N";
                Length = new(3);
                // Length fixes the width at three characters, and Between limits the value to the
                // range 50 through 499.
                Between = new(min: 50, max: 499, true);
                Description = Properties.Efts.WGT_Description;
            }
        }
    }
}
