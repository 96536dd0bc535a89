/*
 * Holds the rule for Type 14 field number 13, a single numeric column whose value must come from a
 * fixed table of finger position codes. Each code is paired with a name from the FingerNames
 * resources. The table runs from 00 to 15 and then jumps to 255.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type14;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for FGP field
/// </summary>
public class FGP : FieldValidation
{
    public FGP()
    {
        Field = nameof(FGP);
        RecordType = RecordType.FingerprintsType14;
        RecordNumber = 13;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            // The column reuses the field's own name through nameof, so both the field and the
            // column are FGP, and renaming the class changes both.
            Column = nameof(FGP);
            Name = Properties.Efts.Type14_FGP_Name;
            CharType = "N";
            // The upper Length value of 3 matches the three-character code 255, the longest in the
            // table, and every other code has two digits.
            Length = new(1, 3);
            Description = Properties.Efts.Type14_FGP_Description;
            // By their resource names, codes 00 to 10 are unknown or single fingers, 11 to 15 are
            // plain thumbs or four-finger groups, and 255 maps to the Empty name.
            Values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new()
                    {
                        new("00", CyvaTro.Efts.Properties.FingerNames.Unknown),
                        new("01", CyvaTro.Efts.Properties.FingerNames.RightThumb),
                        new("02", CyvaTro.Efts.Properties.FingerNames.RightIndex),
                        new("03", CyvaTro.Efts.Properties.FingerNames.RightMiddle),
                        new("04", CyvaTro.Efts.Properties.FingerNames.RightRing),
                        new("05", CyvaTro.Efts.Properties.FingerNames.RightLittle),
                        new("06", CyvaTro.Efts.Properties.FingerNames.LeftThumb),
                        new("07", CyvaTro.Efts.Properties.FingerNames.LeftIndex),
                        new("08", CyvaTro.Efts.Properties.FingerNames.LeftMiddle),
                        new("09", CyvaTro.Efts.Properties.FingerNames.LeftRing),
                        new("10", CyvaTro.Efts.Properties.FingerNames.LeftLittle),
                        new("11", CyvaTro.Efts.Properties.FingerNames.PlainRightThumb),
                        new("12", CyvaTro.Efts.Properties.FingerNames.PlainLeftThumb),
                        new("13", CyvaTro.Efts.Properties.FingerNames.PlainRightFour),
                        new("14", CyvaTro.Efts.Properties.FingerNames.PlainLeftFour),
                        new("15", CyvaTro.Efts.Properties.FingerNames.PlainBothThumbs),
                        new("255", CyvaTro.Efts.Properties.FingerNames.Empty),
                    }
            };
        }
    }
}
