/*
 * Declares field 9 of the Palms record as a single column named after the field, of character type
 * "N" with length 1 to 5. Unlike SLC at field 8, it has no allowable-value list.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class THPS : FieldValidation
{
    public THPS()
    {
        Field = nameof(THPS);
        RecordType = RecordType.Palms;
        RecordNumber = 9;

        ColumnValidationCollection columns = [
            new Column(this) ];

        Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent)
        {
            Column = nameof(THPS);
            Name = Efts.Type15_THPS_Name;
            CharType = "N";
            Length = new MinMax(1, 5);
            Description = Efts.Type15_THPS_Description;
        }
    }
}
