/*
 * Declares the Type07 IMP field, third in the Type07 order, with one numeric column limited to the
 * codes 0 through 7. It reuses the shared impression-type labels, so its list reads exactly like
 * the Type04 IMP list. Only the record type and the Name and Description keys are Type07-specific.
 * The column is linked to this field and placed in a new collection that is assigned to Columns.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type07
{
    /// <summary>
    /// Impression Type
    /// </summary>
    public class IMP : Serialization.FieldValidation
    {

        /// <summary>
        /// Instantiate new IMP
        /// </summary>
        public IMP()
        {
            Field = "IMP";
            RecordType = Enums.RecordType.FingerprintsType7;
            RecordNumber = 3;

            Serialization.ColumnValidationCollection c = new Serialization.ColumnValidationCollection();
            c.Add(new Column(this));

            Columns = c;
        }

        /// <summary>
        /// IMP Column
        /// </summary>
        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "IMP";
                Name = Properties.Efts.Type07_IMP_Name;
                CharType = "N";
                // No Length is set, so the value list alone bounds the text: "0" through "7" pass,
                // while "8" is not listed.
                Description = Properties.Efts.Type07_IMP_Description;

                // Required is set, and Sorted and ShowKeyValue are off. Changing the codes here
                // without the same change in the Type04 IMP would make the two record types accept
                // different sets.
                Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new AllowableValueCollection()
                {
                    new AllowableValueLine("0", Efts.Properties.ImpressionTypes.LiveScanPlain),
                    new AllowableValueLine("1", Efts.Properties.ImpressionTypes.LiveScanRolled),
                    new AllowableValueLine("2", Efts.Properties.ImpressionTypes.NonLiveScanPlain),
                    new AllowableValueLine("3", Efts.Properties.ImpressionTypes.NonLiveScanRolled),
                    new AllowableValueLine("4", Efts.Properties.ImpressionTypes.LatentImpression),
                    new AllowableValueLine("5", Efts.Properties.ImpressionTypes.LatentTracing),
                    new AllowableValueLine("6", Efts.Properties.ImpressionTypes.LatentPhoto),
                    new AllowableValueLine("7", Efts.Properties.ImpressionTypes.LatentLift)
                }
                };
            }
        }
    }
}
