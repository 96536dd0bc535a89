/*
 * Declares the PaymentAuthCode field, record number 809, as a single "AN" column of length 1 to
 * 20. It has no value list, special characters or rules.
 */
using CyvaTro.Efts.Model;
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class PaymentAuthCode : Serialization.FieldValidation
{
    public PaymentAuthCode()
    {
        Field = "PaymentAuthCode";
        RecordNumber = 809;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "PaymentAuthCode";
            Name = Me.Type02_CyvaTro_PaymentAuthCode_Name;
            CharType = "AN";
            // The type and bounds are the same as EmployeeId and Location. Unlike ClientId, this
            // field lists no SpecialChars.
            Length = new MinMax(1, 20);
            Description = Me.Type02_CyvaTro_PaymentAuthCode_Description;
        }
    }
}
