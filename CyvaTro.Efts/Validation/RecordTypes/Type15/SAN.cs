/*
 * Declares field 993 of the Palms record as one column named after the field. The column accepts
 * character type "ANS" with a length from 1 to 125. Name and Description are set on the column
 * only, not on the field.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class SAN : FieldValidation
{
    public SAN()
    {
        Field = nameof(SAN);
        RecordType = RecordType.Palms;
        RecordNumber = 993;

        ColumnValidationCollection columns = [
            new Column(this) ];

        Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent)
        {
            Column = nameof(SAN);
            Name = Efts.Type15_SAN_Name;
            CharType = "ANS";
            Length = new MinMax(1, 125);
            Description = Efts.Type15_SAN_Description;
        }
    }
}
