/*
 * Declares the COM field rule for palm records. The field sets its identity and record number, and
 * its single column supplies the name, description, the ANS character type and the length limits.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class COM : FieldValidation
{
    public COM() : base()
    {
        Field = "COM";
        RecordType = RecordType.Palms;
        RecordNumber = 20;
        Columns = new ColumnValidationCollection
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "COM";
            Name = prop.Type15_COM_Name;
            CharType = "ANS";
            // Free text of up to 126 characters; an empty value falls below the minimum of 1.
            Length = new MinMax(1, 126);
            Description = prop.Type15_COM_Description;
        }
    }
}
