/*
 * Declares the Type07 VLL field, seventh in the Type07 order, with the same numeric type and 1 to
 * 5 length as the Type07 HLL, apart from its name and resource keys.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type07
{
    /// <summary>
    /// Vertical Line Length
    /// </summary>
    public class VLL : Serialization.FieldValidation
    {

        /// <summary>
        /// Instantiate new VLL
        /// </summary>
        public VLL()
        {
            Field = "VLL";
            RecordType = Enums.RecordType.FingerprintsType7;
            RecordNumber = 7;

            Serialization.ColumnValidationCollection c = new Serialization.ColumnValidationCollection();
            c.Add(new Column(this));

            Columns = c;
        }

        /// <summary>
        /// VLL Column
        /// </summary>
        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "VLL";
                Name = Properties.Efts.Type07_VLL_Name;
                CharType = "N";
                // Bounds of 1 and 5 admit one to five digits, such as 12345; six digits exceed the
                // range.
                Length = new Model.MinMax(1, 5);
                Description = Properties.Efts.Type07_VLL_Description;
            }
        }
    }
}
