/*
 * Declares the Type07 LEN field, first in the Type07 order, mirroring the Type04 LEN with the
 * FingerprintsType7 record type and Type07 resource keys.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type07
{
    /// <summary>
    /// Logical Record Length
    /// </summary>
    public class LEN : Serialization.FieldValidation
    {

        /// <summary>
        /// Instantiate new LEN
        /// </summary>
        public LEN()
        {
            Field = "LEN";
            RecordType = Enums.RecordType.FingerprintsType7;
            RecordNumber = 1;

            Serialization.ColumnValidationCollection c = new Serialization.ColumnValidationCollection();
            c.Add(new Column(this));

            Columns = c;
        }

        /// <summary>
        /// LEN Column
        /// </summary>
        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "LEN";
                Name = Properties.Efts.Type07_LEN_Name;
                CharType = "N";
                // Bounds of 1 and 4 allow up to four digits, such as 9999; 10000 falls outside.
                Length = new Model.MinMax(1, 4);
                Description = Properties.Efts.Type07_LEN_Description;
            }
        }
    }
}
