/*
 * Holds the rule for Type 14 field number 2, a single numeric column with Length arguments 1 and 2
 * and no allowable-value list, unlike IMP and BPX, which share those bounds but fix their codes.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type14;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for IDC field
/// </summary>
public class IDC : FieldValidation
{
    public IDC()
    {
        Field = nameof(IDC);
        RecordType = RecordType.FingerprintsType14;
        RecordNumber = 2;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(IDC);
            Name = Properties.Efts.Type14_IDC_Name;
            CharType = "N";
            Length = new(1, 2);
            Description = Properties.Efts.Type14_IDC_Description;
        }
    }
}
