/*
 * Declares the EFR field rule for palm records as one ANS column whose name and description are
 * read from resources.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class EFR : FieldValidation
{
    public EFR() : base()
    {
        Field = "EFR";
        RecordType = RecordType.Palms;
        RecordNumber = 994;
        Columns = new ColumnValidationCollection
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "EFR";
            Name = prop.Type15_EFR_Name;
            CharType = "ANS";
            // Accepts 1 to 120 characters, a lower cap than COM's 126; as in the other
            // single-column fields, the field object itself sets no name.
            Length = new MinMax(1, 120);
            Description = prop.Type15_EFR_Description;
        }
    }
}
