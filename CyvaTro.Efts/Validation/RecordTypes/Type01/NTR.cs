/*
 * Declares the rule for the Transaction field NTR at record number 12, with Occurrences of one.
 * Its single column is set up the same way as NSR's: type NS, a dot as special character,
 * disabled, and a default of 00.00.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class NTR : FieldValidation
{
    public NTR()
    {
        Field = "NTR";
        RecordType = RecordType.Transaction;
        RecordNumber = 12;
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
            Column = "NTR";
            Name = Efts.Type01_NTR_Name;
            // "00.00" is two digits, a dot and two more digits, which makes five characters in
            // all, the same as the Length of 5.
            Default = "00.00";
            CharType = "NS";
            SpecialChars = ".";
            Enabled = false;
            Length = new(5);
            Description = Efts.Type01_NTR_Description;
        }
    }
}
