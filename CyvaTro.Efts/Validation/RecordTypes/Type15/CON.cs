/*
 * Sets up validation for the CON field of a Palms record, number 47. A nested column object holds
 * the character type, length bounds and localized text, and is tied to its parent field through
 * the base constructor.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class CON : FieldValidation
{
    public CON() : base()
    {
        Field = "CON";
        RecordType = RecordType.Palms;
        RecordNumber = 47;
        // The field has exactly one column, also named CON.
        Columns = new ColumnValidationCollection
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "CON";
            Name = prop.Type15_CON_Name;
            CharType = "ANS";
            // Allows 1 to 1000 characters.
            Length = new MinMax(1, 1000);
            Description = prop.Type15_CON_Description;
        }
    }
}
