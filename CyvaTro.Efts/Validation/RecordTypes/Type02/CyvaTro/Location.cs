/*
 * Declares the Location field, record number 806, as one "AN" column with MinMax(1, 20). It has no
 * value list, SpecialChars or rules.
 */
using CyvaTro.Efts.Model;
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class Location : Serialization.FieldValidation
{
    public Location()
    {
        Field = "Location";
        // Record number 806 falls between OfficialSig at 805 and EmployeeId at 807 among the
        // fields shown.
        RecordNumber = 806;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "Location";
            Name = Me.Type02_CyvaTro_Location_Name;
            CharType = "AN";
            Length = new MinMax(1, 20);
            Description = Me.Type02_CyvaTro_Location_Description;
        }
    }
}
