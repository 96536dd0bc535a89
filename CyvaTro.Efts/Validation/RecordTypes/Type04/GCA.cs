/*
 * Declares the Type04 GCA field, eighth in the Type04 order, with one numeric column whose allowed
 * values are the two codes 0 and 1. Each code is labelled from a Type04-specific resource entry.
 * The column is built against this field and placed in a new collection that is assigned to
 * Columns.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type04
{
    /// <summary>
    /// Grayscale Compression Algorithm
    /// </summary>
    public class GCA : Serialization.FieldValidation
    {

        /// <summary>
        /// Instantiate new GCA
        /// </summary>
        public GCA()
        {
            Field = "GCA";
            RecordType = Enums.RecordType.FingerprintsType4;
            RecordNumber = 8;

            Serialization.ColumnValidationCollection c = new Serialization.ColumnValidationCollection();
            c.Add(new Column(this));

            Columns = c;
        }

        /// <summary>
        /// GCA Column
        /// </summary>
        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "GCA";
                Name = Properties.Efts.Type04_GCA_Name;
                // No Length is set here, so only the allowed-value list limits the text: "0" or
                // "1" pass, while "2" is not among the listed strings.
                CharType = "N";
                Description = Properties.Efts.Type04_GCA_Description;

                // Required is set, and Sorted and ShowKeyValue are off, the same flags used by the
                // other value lists here.
                Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new AllowableValueCollection()
                {
                    new AllowableValueLine("0", Properties.Efts.Type04_GCA_Values_0),
                    new AllowableValueLine("1", Properties.Efts.Type04_GCA_Values_1),
                }
                };
            }
        }
    }
}
