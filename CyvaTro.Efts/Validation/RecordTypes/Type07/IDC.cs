/*
 * Declares the Type07 IDC field, second in the Type07 order, matching the Type04 IDC apart from
 * its record type and Type07 resource keys, with its single numeric column placed in a new
 * collection assigned to Columns.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type07
{
    /// <summary>
    /// Image Designation Character
    /// </summary>
    public class IDC : Serialization.FieldValidation
    {

        /// <summary>
        /// Instantiate new IDC
        /// </summary>
        public IDC()
        {
            Field = "IDC";
            RecordType = Enums.RecordType.FingerprintsType7;
            RecordNumber = 2;

            Serialization.ColumnValidationCollection c = new Serialization.ColumnValidationCollection();
            c.Add(new Column(this));

            Columns = c;
        }

        /// <summary>
        /// IDC Column
        /// </summary>
        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "IDC";
                Name = Properties.Efts.Type07_IDC_Name;
                CharType = "N";
                // Bounds of 1 and 2 allow "0" up to "99"; a three-digit value falls outside.
                Length = new Model.MinMax(1, 2);
                Description = Properties.Efts.Type07_IDC_Description;
            }
        }
    }
}
