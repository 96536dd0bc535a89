/*
 * Declares the Type04 HLL field, sixth in the Type04 order, as one numeric column that takes its
 * name and description from Type04 resource entries and is added to a new collection that becomes
 * Columns.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type04
{
    /// <summary>
    /// Horizontal Line Length
    /// </summary>
    public class HLL : Serialization.FieldValidation
    {

        /// <summary>
        /// Instantiate new HLL
        /// </summary>
        public HLL()
        {
            Field = "HLL";
            RecordType = Enums.RecordType.FingerprintsType4;
            RecordNumber = 6;

            Serialization.ColumnValidationCollection c = new Serialization.ColumnValidationCollection();
            c.Add(new Column(this));

            Columns = c;
        }

        /// <summary>
        /// HLL Column
        /// </summary>
        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "HLL";
                Name = Properties.Efts.Type04_HLL_Name;
                CharType = "N";
                // Bounds of 1 and 5 admit numeric text from one digit, such as 8, up to five, such
                // as 12345; a six-digit value falls outside the range.
                Length = new Model.MinMax(1, 5);
                Description = Properties.Efts.Type04_HLL_Description;
            }
        }
    }
}
