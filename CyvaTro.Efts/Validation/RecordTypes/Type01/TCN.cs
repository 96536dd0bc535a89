/*
 * Declares the rule for the Transaction field TCN at record number 9, occurring once. It holds one
 * disabled uppercase ANS column that lists the hyphen in SpecialChars.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class TCN : FieldValidation
{
    public TCN()
    {
        Field = "TCN";
        RecordType = RecordType.Transaction;
        RecordNumber = 9;
        Occurrences = new(1);
        
        ColumnValidationCollection columnValidations =
        [
            new Column(this),
        ];
        
        Columns = columnValidations;
    }
    
    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent)
        {
            Column = "TCN";
            Name = Efts.Type01_TCN_Name;
            CharType = "ANS";
            SpecialChars = "-";
            UpperCase = true;
            Enabled = false;
            // Length takes 10 and 40, the same pair as TCR, which sits at record number 10 right
            // after this field.
            Length = new(10,40);
            Description = Efts.Type01_TCN_Description;
        }
    }
}
