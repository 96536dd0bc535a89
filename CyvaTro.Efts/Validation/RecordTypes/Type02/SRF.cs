/*
 * Declares field 59 as one required column whose value must come from a fixed list of eleven
 * single-letter codes. Each code is paired with its own localized label.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class SRF : Serialization.FieldValidation
    {
        public SRF() : base()
        {
            Field = "SRF";
            RecordNumber = 59;
            Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this)
            };
        }
        /// <summary>
        /// The new modifier hides the base type's member of the same name, so Column inside SRF
        /// refers to this class.
        /// </summary>
        public new class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "SRF";
                Name = Properties.Efts.SRF_Name;
                Description = Properties.Efts.SRF_Description;

                // The resource indexes run 0 to 10 in list order, so X maps to index 9 and Z to
                // index 10, even though Y is listed before them. Adding a code means adding a
                // matching resource entry.
                Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new Serialization.AllowableValueCollection()
                    {
                        new("C", Properties.Efts.SRF_Values_0),
                        new("D", Properties.Efts.SRF_Values_1),
                        new("G", Properties.Efts.SRF_Values_2),
                        new("I", Properties.Efts.SRF_Values_3),
                        new("M", Properties.Efts.SRF_Values_4),
                        new("N", Properties.Efts.SRF_Values_5),
                        new("P", Properties.Efts.SRF_Values_6),
                        new("R", Properties.Efts.SRF_Values_7),
                        new("Y", Properties.Efts.SRF_Values_8),
                        new("X", Properties.Efts.SRF_Values_9),
                        new("Z", Properties.Efts.SRF_Values_10)
                    }
                };
            }
        }
    }
}
