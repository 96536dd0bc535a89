/*
 * Declares the DAT field of a Type04 fingerprint record, ninth in the Type04 field order, with one
 * numeric column that is added to a new collection and assigned to Columns once complete.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type04
{
    /// <summary>
    /// Image Data
    /// </summary>
    public class DAT : Serialization.FieldValidation
    {

        /// <summary>
        /// Instantiate new DAT
        /// </summary>
        public DAT()
        {
            Field = "DAT";
            RecordType = Enums.RecordType.FingerprintsType4;
            RecordNumber = 9;

            Serialization.ColumnValidationCollection c = new Serialization.ColumnValidationCollection();
            c.Add(new Column(this));

            Columns = c;
        }

        /// <summary>
        /// DAT Column
        /// </summary>
        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "DAT";
                Name = Properties.Efts.Type04_DAT_Name;
                CharType = "N";
                // Length uses the one-argument MinMax form, unlike the two-bound ranges of the
                // other Type04 columns, and no allowed values are listed.
                Length = new Model.MinMax(1);
                Description = Properties.Efts.Type04_DAT_Description;

            }
        }
    }
}
