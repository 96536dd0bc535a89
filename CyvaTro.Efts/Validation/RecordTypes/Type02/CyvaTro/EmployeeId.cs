/*
 * Declares the EmployeeId field, record number 807, as a single "AN" column of length 1 to 20 with
 * no value list or rules.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class EmployeeId : FieldValidation
{
    public EmployeeId()
    {
        Field = "EmployeeId";
        RecordNumber = 807;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "EmployeeId";
            Name = Me.Type02_CyvaTro_EmployeeId_Name;
            CharType = "AN";
            // Location and PaymentAuthCode use the same "AN" type and 1 to 20 bounds, so a change
            // meant for all three must be made in each file.
            Length = new MinMax(1, 20);
            Description = Me.Type02_CyvaTro_EmployeeId_Description;
        }
    }
}
