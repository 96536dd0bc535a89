/*
 * Holds the rule for Type 14 field number 1, one numeric column with Length arguments 4 and 8 and
 * no allowable-value list. It has the lowest record number among the Type14 rules here.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type14;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for LEN field
/// </summary>
public class LEN : FieldValidation
{
    public LEN()
    {
        Field = nameof(LEN);
        RecordType = RecordType.FingerprintsType14;
        RecordNumber = 1;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(LEN);
            Name = Properties.Efts.Type14_LEN_Name;
            CharType = "N";
            Length = new(4, 8);
            Description = Properties.Efts.Type14_LEN_Description;
        }
    }
}
