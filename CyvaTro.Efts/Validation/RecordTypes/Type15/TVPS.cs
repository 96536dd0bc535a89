/*
 * Holds the rule for field number 10 of the Palms record type, one numeric column with Length
 * arguments 1 and 5 and no list of allowable values, built the same way as the Type14 rules.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for TVPS field
/// </summary>
public class TVPS : FieldValidation
{
    public TVPS()
    {
        Field = nameof(TVPS);
        RecordType = RecordType.Palms;
        RecordNumber = 10;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(TVPS);
            Name = Properties.Efts.Type15_TVPS_Name;
            CharType = "N";
            Length = new(1, 5);
            Description = Properties.Efts.Type15_TVPS_Description;
        }
    }
}
