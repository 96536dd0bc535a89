/*
 * Declares the DMM field rule for palm records with one column that holds the name, description
 * and length limits.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class DMM : FieldValidation
{
    public DMM() : base()
    {
        Field = "DMM";
        RecordType = RecordType.Palms;
        RecordNumber = 30;
        Columns = new ColumnValidationCollection
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "DMM";
            Name = prop.Type15_DMM_Name;
            // No CharType is set for this column, unlike the other single-column fields here; only
            // the length range of 7 to 10 is given.
            Length = new MinMax(7, 10);
            Description = prop.Type15_DMM_Description;
        }
    }
}
