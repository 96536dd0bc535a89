/*
 * Declares the PaymentAmount field, record number 820, as one "NS" column of length 1 to 7 that
 * lists "." in SpecialChars.
 */
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class PaymentAmount : Serialization.FieldValidation
{
    public PaymentAmount()
    {
        Field = "PaymentAmount";
        RecordNumber = 820;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "PaymentAmount";
            Name = Me.Type02_CyvaTro_PaymentAmount_Name;
            CharType = "NS";
            // CharType and SpecialChars match ApostillePrice, but this field uses a 1 to 7 range
            // rather than MinMax(6). For example, "125.50" has 6 characters, which falls within 1
            // to 7.
            SpecialChars = ".";
            Length = new Model.MinMax(1, 7);
            Description = Me.Type02_CyvaTro_PaymentAmount_Description;
        }
    }
}
