/*
 * Declares the rule for the Transaction field TCD at record number 90. It holds one uppercase ANS
 * column with Length given 10 and 40.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

// Field "TCD" Validator
public class TCD : FieldValidation
{        
    public TCD()
    {
        Field = "TCD";
        RecordType = RecordType.Transaction;
        RecordNumber = 90;
        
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
            Column = "TCD";
            Name = Efts.Type01_TCD_Name;
            CharType = "ANS";
            UpperCase = true;
            // TCD shares the 10 and 40 pair and UpperCase with TCN and TCR. Unlike TCN, it lists
            // no special characters and does not set Enabled.
            Length = new(10,40);
            Description = Efts.Type01_TCD_Description;
        }
    }
}
