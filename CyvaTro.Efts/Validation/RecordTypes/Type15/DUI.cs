/*
 * Declares the DUI field rule for palm records as one ANS column whose name and description come
 * from resources.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class DUI : FieldValidation
{
    public DUI() : base()
    {
        Field = "DUI";
        RecordType = RecordType.Palms;
        RecordNumber = 903;
        Columns = new ColumnValidationCollection
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "DUI";
            Name = prop.Type15_DUI_Name;
            CharType = "ANS";
            // The range is narrow: values shorter than 13 or longer than 16 characters fall
            // outside it, so a 12-character entry misses by one.
            Length = new MinMax(13, 16);
            Description = prop.Type15_DUI_Description;
        }
    }
}
