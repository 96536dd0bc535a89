/*
 * Declares field 43 as one required column whose value must be either P or V. Each code is paired
 * with its own localized label.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class TSR : Serialization.FieldValidation
    {
        public TSR() : base()
        {
            Field = "TSR";
            RecordNumber = 43;
            Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this)
            };
        }
        public new class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "TSR";
                Name = Properties.Efts.TSR_Name;
                Description = Properties.Efts.TSR_Description;

                // The value list has only two codes, and Required is set to true.
                Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new Serialization.AllowableValueCollection()
                    {
                        new("P", Properties.Efts.TSR_Values_0),
                        new("V", Properties.Efts.TSR_Values_1),
                    }
                };
            }
        }
    }
}
