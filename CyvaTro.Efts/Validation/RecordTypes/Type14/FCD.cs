/*
 * Holds the rule for Type 14 field number 5, which has one date-typed column with a fixed pattern
 * and no Length bounds.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type14;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for FCD field
/// </summary>
public class FCD : FieldValidation
{
    public FCD()
    {
        Field = nameof(FCD);
        RecordType = RecordType.FingerprintsType14;
        RecordNumber = 5;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(FCD);
            Name = Properties.Efts.Type14_FCD_Name;
            // yyyyMMdd is a four-digit year, a two-digit month and a two-digit day with no
            // separators, eight characters in all.
            DateFormat = "yyyyMMdd";
            CharType = "D";
            Description = Properties.Efts.Type14_FCD_Description;
        }
    }
}
