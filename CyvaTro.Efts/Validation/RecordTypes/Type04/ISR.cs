/*
 * Declares the Type04 ISR field, fifth in the Type04 order, with one numeric column that accepts
 * only the codes 0 and 1, each labelled from a Type04 resource entry. The column is linked to this
 * field and held in a new collection that is assigned to Columns.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type04
{
    /// <summary>
    /// Image Scanning Resolution
    /// </summary>
    public class ISR : Serialization.FieldValidation
    {

        /// <summary>
        /// Instantiate new ISR
        /// </summary>
        public ISR()
        {
            Field = "ISR";
            RecordType = Enums.RecordType.FingerprintsType4;
            RecordNumber = 5;

            Serialization.ColumnValidationCollection c = new Serialization.ColumnValidationCollection();
            c.Add(new Column(this));

            Columns = c;
        }

        /// <summary>
        /// ISR Column
        /// </summary>
        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "ISR";
                Name = Properties.Efts.Type04_ISR_Name;
                CharType = "N";
                // Length is left unset, as in GCA and IMP, so the two listed strings "0" and "1"
                // are the only bound on the value.
                Description = Properties.Efts.Type04_ISR_Description;

                Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new AllowableValueCollection()
                {
                    new AllowableValueLine("0", Properties.Efts.Type04_ISR_Values_0),
                    new AllowableValueLine("1", Properties.Efts.Type04_ISR_Values_1),

                }
                };
            }
        }
    }
}
