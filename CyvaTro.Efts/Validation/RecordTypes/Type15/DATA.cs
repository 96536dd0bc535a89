/*
 * Declares the DATA field rule for palm records with a single numeric column whose name and
 * description come from resources.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class DATA : FieldValidation
{
    public DATA() : base()
    {
        Field = "DATA";
        RecordType = RecordType.Palms;
        RecordNumber = 999;
        Columns = new ColumnValidationCollection
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "DATA";
            Name = prop.Type15_DATA_Name;
            CharType = "N";
            // The upper bound is passed as null rather than a number, so unlike COM or EFR no
            // fixed maximum is given here.
            Length = new MinMax(1, null);
            Description = prop.Type15_DATA_Description;
        }
    }
}
