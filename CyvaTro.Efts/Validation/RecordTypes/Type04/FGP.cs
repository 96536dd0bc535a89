/*
 * Defines the FGP field of a Type04 fingerprint record: a field with bounds of one to six
 * occurrences, each holding one numeric column restricted to a fixed list of codes. The
 * constructor builds the column against this field, wraps it in a new collection and assigns
 * Columns once. The column pairs each code string with a label from the shared finger-name
 * resources, while only Name and Description come from Type04-specific entries.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type04
{
    public class FGP : Serialization.FieldValidation
    {

        /// <summary>
        /// Instantiate new FGP
        /// </summary>
        public FGP()
        {
            Field = "FGP";
            RecordType = Enums.RecordType.FingerprintsType4;
            // Record number 4 places FGP after IMP and before ISR among the Type04 fields numbered
            // 1 to 9.
            RecordNumber = 4;
            // Bounds of 1 and 6 on occurrences; the other Type04 fields shown leave Occurrences
            // unset.
            Occurrences = new MinMax(1, 6);

            Serialization.ColumnValidationCollection c = new Serialization.ColumnValidationCollection();
            c.Add(new Column(this));

            Columns = c;
        }

        /// <summary>
        /// FGP Column
        /// </summary>
        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "FGP";
                Name = Properties.Efts.Type04_FGP_Name;
                CharType = "N";
                // Three characters is what the widest code needs: "255" has three digits, "10" to
                // "14" have two and "0" to "9" have one.
                Length = new Model.MinMax(1, 3);
                Description = Properties.Efts.Type04_FGP_Description;

                // Codes run from 0 to 14 and then jump to 255, so a value such as "15" fits the
                // numeric type and the length bounds yet is not in the list; Required is set,
                // while Sorted and ShowKeyValue are off.
                Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new AllowableValueCollection()
                {
                    new AllowableValueLine("0", Efts.Properties.FingerNames.Unknown),
                    new AllowableValueLine("1", Efts.Properties.FingerNames.RightThumb),
                    new AllowableValueLine("2", Efts.Properties.FingerNames.RightIndex),
                    new AllowableValueLine("3", Efts.Properties.FingerNames.RightMiddle),
                    new AllowableValueLine("4", Efts.Properties.FingerNames.RightRing),
                    new AllowableValueLine("5", Efts.Properties.FingerNames.RightLittle),
                    new AllowableValueLine("6", Efts.Properties.FingerNames.LeftThumb),
                    new AllowableValueLine("7", Efts.Properties.FingerNames.LeftIndex),
                    new AllowableValueLine("8", Efts.Properties.FingerNames.LeftMiddle),
                    new AllowableValueLine("9", Efts.Properties.FingerNames.LeftRing),
                    new AllowableValueLine("10", Efts.Properties.FingerNames.LeftLittle),
                    new AllowableValueLine("11", Efts.Properties.FingerNames.PlainRightThumb),
                    new AllowableValueLine("12", Efts.Properties.FingerNames.PlainLeftThumb),
                    new AllowableValueLine("13", Efts.Properties.FingerNames.PlainRightFour),
                    new AllowableValueLine("14", Efts.Properties.FingerNames.PlainLeftFour),
                    new AllowableValueLine("255", Efts.Properties.FingerNames.Empty),
                }
                };
            }
        }
    }
}
