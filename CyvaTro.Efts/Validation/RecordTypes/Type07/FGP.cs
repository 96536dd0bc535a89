/*
 * Describes the FGP field of the FingerprintsType7 record. The outer class sets the tag, record
 * type, record number and an occurrence range, then builds one Column with itself as parent. The
 * column holds the value rules: a numeric CharType, a length range, and a list of allowable codes,
 * each paired with a FingerNames label.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Properties;
namespace CyvaTro.Efts.Validation.RecordTypes.Type07
{
    public class FGP : Serialization.FieldValidation
    {
        public FGP() : base()
        {
            this.Field = "FGP";
            this.RecordType = Enums.RecordType.FingerprintsType7;
            this.RecordNumber = 4;
            // Occurrence bounds of 1 and 6 make this the only field among these classes that
            // assigns Occurrences. Every other class keeps whatever the base constructor sets.
            this.Occurrences = new MinMax(1, 6, false);

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                 new Column(this),
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "FGP";
                this.Name = Properties.Efts.Type07_FGP_Name;
                this.CharType = "N";
                // The upper bound of 3 fits the widest listed code, "255". Codes "0" through "9"
                // take one character and "10" through "14" take two.
                this.Length = new MinMax(1, 3, false);
                this.Description = Properties.Efts.Type07_FGP_Description;
                // Each AllowableValueLine pairs the text code found in the field with a
                // FingerNames label, so "7" maps to LeftIndex. Codes 15 through 254 have no entry
                // in the list.
                this.Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new Serialization.AllowableValueCollection()
                    {
                        new Serialization.AllowableValueLine("0", FingerNames.Unknown),
                        new Serialization.AllowableValueLine("1", FingerNames.RightThumb),
                        new Serialization.AllowableValueLine("2", FingerNames.RightIndex),
                        new Serialization.AllowableValueLine("3", FingerNames.RightMiddle),
                        new Serialization.AllowableValueLine("4", FingerNames.RightRing),
                        new Serialization.AllowableValueLine("5", FingerNames.RightLittle),
                        new Serialization.AllowableValueLine("6", FingerNames.LeftThumb),
                        new Serialization.AllowableValueLine("7", FingerNames.LeftIndex),
                        new Serialization.AllowableValueLine("8", FingerNames.LeftMiddle),
                        new Serialization.AllowableValueLine("9", FingerNames.LeftRing),
                        new Serialization.AllowableValueLine("10", FingerNames.LeftLittle),
                        new Serialization.AllowableValueLine("11", FingerNames.PlainRightThumb),
                        new Serialization.AllowableValueLine("12", FingerNames.PlainLeftThumb),
                        new Serialization.AllowableValueLine("13", FingerNames.PlainRightFour),
                        new Serialization.AllowableValueLine("14", FingerNames.PlainLeftFour),
                        new Serialization.AllowableValueLine("255", FingerNames.Empty),
                    }
                };
            }
        }
    }
}
