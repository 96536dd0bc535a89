/*
 * Holds the rule for field number 7 of the Palms record type, one numeric column with Length
 * arguments 2 and 5 and no list of allowable values.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for VLL field
/// </summary>
public class VLL : FieldValidation
{
    public VLL()
    {
        // The field and the column both take the name VLL from nameof, so renaming the class
        // changes both.
        Field = nameof(VLL);
        RecordType = RecordType.Palms;
        RecordNumber = 7;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(VLL);
            Name = Properties.Efts.Type15_VLL_Name;
            CharType = "N";
            Length = new(2, 5);
            Description = Properties.Efts.Type15_VLL_Description;
        }
    }
}
