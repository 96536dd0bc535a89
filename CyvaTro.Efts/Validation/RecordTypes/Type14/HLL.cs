/*
 * Holds the rule for Type 14 field number 6, which has one numeric column with Length arguments 3
 * and 5 and no list of allowable values.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type14;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for HLL field
/// </summary>
public class HLL : FieldValidation
{
    public HLL()
    {
        Field = nameof(HLL);
        RecordType = RecordType.FingerprintsType14;
        RecordNumber = 6;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(HLL);
            Name = Properties.Efts.Type14_HLL_Name;
            CharType = "N";
            // VLL in Type15 has the same upper bound of 5 but a lower bound of 2.
            Length = new(3, 5);
            Description = Properties.Efts.Type14_HLL_Description;
        }
    }
}
