/*
 * Declares the rule for the Transaction field NSR at record number 11, occurring once. It holds
 * one disabled column of type NS that lists the dot as its special character.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class NSR : FieldValidation
{
    public NSR()
    {
        Field = "NSR";
        RecordType = RecordType.Transaction;
        RecordNumber = 11;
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
            Column = "NSR";
            Name = Efts.Type01_NSR_Name;
            // The default "00.00" has five characters, matching Length, and its only non-digit is
            // the dot listed in SpecialChars.
            Default = "00.00";
            CharType = "NS";
            SpecialChars = ".";
            Enabled = false;
            Length = new(5);
            Description = Efts.Type01_NSR_Description;
        }
    }
}
