/*
 * Declares field 16 of the Palms record as one column named after the field, of character type "N"
 * with length 1 to 5. Like SVPS and THPS, it has no allowable-value list.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class SHPS : FieldValidation
{
    public SHPS()
    {
        Field = nameof(SHPS);
        RecordType = RecordType.Palms;
        RecordNumber = 16;

        ColumnValidationCollection columns = [
            new Column(this) ];

        Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent)
        {
            Column = nameof(SHPS);
            Name = Efts.Type15_SHPS_Name;
            CharType = "N";
            Length = new MinMax(1, 5);
            Description = Efts.Type15_SHPS_Description;
        }
    }
}
