/*
 * Sets up the validation rules for one single-column field of a Type 14 fingerprint record. The
 * field constructor sets its name, record type and record number, and the nested column sets its
 * character class, its Length arguments and the two codes it accepts.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type14;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for BPX field
/// </summary>
public class BPX : FieldValidation
{
    public BPX()
    {
        Field = nameof(BPX);
        RecordType = RecordType.FingerprintsType14;
        // Record number 12 places this rule between CGA at 11 and FGP at 13 among the Type14
        // rules.
        RecordNumber = 12;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(BPX);
            Name = Properties.Efts.Type14_BPX_Name;
            CharType = "N";
            Length = new(1, 2);
            Description = Properties.Efts.Type14_BPX_Description;
            Values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new()
                    {
                        new("1", Properties.Efts.Type14_BPX_Values_0),
                        new("8", Properties.Efts.Type14_BPX_Values_1),
                    }
            };
        }
    }
}
