/*
 * Declares validation metadata for the ApostillePrice field, record number 815, as one field
 * holding a single column. The column receives its parent field through its constructor argument.
 */
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class ApostillePrice : Serialization.FieldValidation
{
    public ApostillePrice()
    {
        Field = "ApostillePrice";
        RecordNumber = 815;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "ApostillePrice";
            Name = Me.Type02_CyvaTro_ApostillePrice_Name;
            CharType = "NS";
            SpecialChars = ".";
            // Length uses the one-argument MinMax form. The sibling fields pass two bounds
            // instead.
            Length = new Model.MinMax(6);
            Description = Me.Type02_CyvaTro_ApostillePrice_Description;
        }
    }
}
