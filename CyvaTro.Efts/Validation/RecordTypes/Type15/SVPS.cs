/*
 * Declares field 17 of the Palms record as one column named after the field, of character type "N"
 * with length 1 to 5. Its Name and Description are set on the column rather than on the field.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class SVPS : FieldValidation
{
    public SVPS()
    {
        Field = nameof(SVPS);
        RecordType = RecordType.Palms;
        RecordNumber = 17;

        ColumnValidationCollection columns = [
            new Column(this) ];

        Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent)
        {
            Column = nameof(SVPS);
            Name = Efts.Type15_SVPS_Name;
            CharType = "N";
            Length = new MinMax(1, 5);
            Description = Efts.Type15_SVPS_Description;
        }
    }
}
