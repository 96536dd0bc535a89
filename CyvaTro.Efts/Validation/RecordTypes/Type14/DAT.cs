/*
 * Holds the rule for the Type 14 field numbered 999, which has one column of character class ANS
 * and no list of allowable values.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type14;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for DAT field
/// </summary>
public class DAT : FieldValidation
{
    public DAT()
    {
        Field = nameof(DAT);
        RecordType = RecordType.FingerprintsType14;
        RecordNumber = 999;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(DAT);
            Name = Properties.Efts.Type14_DAT_Name;
            CharType = "ANS";
            // Only a first Length value of 1 is given, and the second is left at its type's
            // default.
            Length = new(1, default);
            Description = Properties.Efts.Type14_DAT_Description;
        }
    }
}
