/*
 * Validates the BPX field of palm records with one column. That column carries the name, the
 * description and a required list of two allowed codes, while the field object sets only its
 * identity and record number.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class BPX : FieldValidation
{
    public BPX() : base()
    {
        Field = "BPX";
        RecordType = RecordType.Palms;
        RecordNumber = 12;
        // Name and Description are not set at field level here; the single column supplies them.
        Columns = new ColumnValidationCollection
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "BPX";
            Name = prop.Type15_BPX_Name;
            CharType = "N";
            // Length 1 to 2 admits both listed codes, "1" and "8", which each take one character.
            Length = new MinMax(1, 2);
            Description = prop.Type15_BPX_Description;
            Values = new AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection
                {
                    new AllowableValueLine("1", prop.Type15_BPX_Values_0),
                    new AllowableValueLine("8", prop.Type15_BPX_Values_1)
                }
            };
        }
    }
}
