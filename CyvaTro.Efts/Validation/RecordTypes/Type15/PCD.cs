/*
 * Declares the validation rule for field 5 of the Palms record. It holds a single column named
 * after the field, with character type "D" and no length limit set. Its default is the token
 * string "@Today" rather than a literal value.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class PCD : FieldValidation
{
    public PCD()
    {
        Field = nameof(PCD);
        RecordType = RecordType.Palms;
        RecordNumber = 5;

        ColumnValidationCollection columns = [
            new Column(this) ];

        Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent)
        {
            Column = nameof(PCD);
            Name = Efts.Type15_PCD_Name;
            Default = "@Today";
            CharType = "D";
            Description = Efts.Type15_PCD_Description;
        }
    }
}
