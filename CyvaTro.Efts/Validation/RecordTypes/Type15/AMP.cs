/*
 * Sets up the validation data for the AMP field of Palms records. The AMP constructor fills in the
 * field's metadata and builds two column rules, FRAP and ABC, and passes the field to each as its
 * parent. FRAP takes a two-character "N" code from a fixed list whose entries are tied to
 * FingerNames texts. ABC takes one of two codes tied to Resources texts. The class runs no check
 * itself and only stores every limit as data on these objects.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Resource = CyvaTro.Efts.Properties.Resources;
using FingerName = CyvaTro.Efts.Properties.FingerNames;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class AMP : FieldValidation
    {
        public AMP()
        {
            Field = "AMP";
            RecordType = Enums.RecordType.Palms;
            RecordNumber = 18;
            // Efts here is the alias for the Properties.Efts resource class. It is declared inside
            // the namespace, so it wins over the CyvaTro.Efts namespace that an enclosing scope
            // would otherwise supply.
            Name = Efts.Type15_AMP_Name;
            Occurrences = new MinMax(1, 9);
            Description = Efts.Type15_AMP_Description;
            // Each column receives this field while its constructor is still running, so the
            // values set above are already in place when the columns are built. Columns itself is
            // assigned only afterwards. The list holds FRAP before ABC, which is the reverse of
            // the order the nested classes are declared in below.
            ColumnValidationCollection columnValidations =
            [
                new FRAP(this),
                new ABC(this)
            ];

            Columns = columnValidations;

        }

        public class ABC : ColumnValidation
        {
            public ABC(FieldValidation parent) : base(parent)
            {
                Column = "ABC";
                Name = Efts.Type15_AMP_ABC_Name;
                Length = new MinMax(2);
                // "XX" is paired with Resources.Amputated and "UP" with Resources.Unprintable, and
                // both are two characters, in line with MinMax(2).
                Values = new Serialization.AllowableValues
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new AllowableValueCollection
                    {
                        new AllowableValueLine("XX", Resource.Amputated),
                        new AllowableValueLine("UP", Resource.Unprintable)
                    }
                };
            }
        }

        public class FRAP : ColumnValidation
        {
            public FRAP(FieldValidation parent) : base(parent)
            {
                Column = "FRAP";
                Name = Efts.Type15_AMP_FRAP_Name;
                CharType = "N";
                Length = new MinMax(2);
                // "20" to "34" each map to their own FingerNames entry, while "35" to "38" and
                // "81" to "86" all map to FingerNames.Unknown. No code from "39" to "80" is
                // listed, which gives 25 lines. Every code is two digits, in line with CharType
                // "N" and MinMax(2).
                Values = new Serialization.AllowableValues
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new AllowableValueCollection
                    {
                        new AllowableValueLine("20", FingerName.UnknownPalm),
                        new AllowableValueLine("21", FingerName.RightFullPalm),
                        new AllowableValueLine("22", FingerName.RightWritersPalm),
                        new AllowableValueLine("23", FingerName.LeftFullPalm),
                        new AllowableValueLine("24", FingerName.LeftWritersPalm),
                        new AllowableValueLine("25", FingerName.RightLowerPalm),
                        new AllowableValueLine("26", FingerName.RightUpperPalm),
                        new AllowableValueLine("27", FingerName.RightOtherPalm),
                        new AllowableValueLine("28", FingerName.LeftOtherPalm),
                        new AllowableValueLine("29", FingerName.RightInterdigital),
                        new AllowableValueLine("30", FingerName.RightThenar),
                        new AllowableValueLine("31", FingerName.RightHypothenar),
                        new AllowableValueLine("32", FingerName.LeftInterdigital),
                        new AllowableValueLine("33", FingerName.LeftThenar),
                        new AllowableValueLine("34", FingerName.LeftHypothenar),
                        new AllowableValueLine("35", FingerName.Unknown),
                        new AllowableValueLine("36", FingerName.Unknown),
                        new AllowableValueLine("37", FingerName.Unknown),
                        new AllowableValueLine("38", FingerName.Unknown),

                        new AllowableValueLine("81", FingerName.Unknown),
                        new AllowableValueLine("82", FingerName.Unknown),
                        new AllowableValueLine("83", FingerName.Unknown),
                        new AllowableValueLine("84", FingerName.Unknown),
                        new AllowableValueLine("85", FingerName.Unknown),
                        new AllowableValueLine("86", FingerName.Unknown)
                    }
                };
            }
        }
    }
}
