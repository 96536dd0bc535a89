/*
 * Declares the rule for the Transaction field TCR at record number 10. It holds a single uppercase
 * ANS column with Length given 10 and 40.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class TCR : FieldValidation
{
    public TCR()
    {
        Field = "TCR";
        RecordType = RecordType.Transaction;
        RecordNumber = 10;
        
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
            Column = "TCR";
            Name = Efts.Type01_TCR_Name;
            // Unlike TCN, this column sets no SpecialChars and does not set Enabled, and the field
            // sets no Occurrences.
            CharType = "ANS";
            UpperCase = true;
            Length = new(10,40);
            Description = Efts.Type01_TCR_Description;
        }
    }
}
