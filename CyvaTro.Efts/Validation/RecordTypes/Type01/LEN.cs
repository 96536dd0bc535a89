/*
 * Declares the rule for the Transaction field LEN at record number 1, with Occurrences of one. It
 * holds a single numeric column.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class LEN : FieldValidation
{
    public LEN()
    {
        Field = "LEN";
        RecordType = RecordType.Transaction;
        RecordNumber = 1; // must always be 1 .. first record in transaction
        Occurrences = new(1); // once and only once
        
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
            Column = "LEN";
            Name = Efts.Type01_LEN_Name;
            CharType = "N";
            // Length is given 2 and null, where the other fields here pass either one number or
            // two numbers.
            Length = new(2, null);
            Description = Efts.Type01_LEN_Description;
        }
    }
}
