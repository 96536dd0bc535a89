/*
 * Declares the rule for the Transaction field ORI at record number 8, occurring once. It holds one
 * disabled alphanumeric column marked UpperCase.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class ORI : FieldValidation
{
    public ORI()
    {
        Field = "ORI";
        RecordType = RecordType.Transaction;
        RecordNumber = 8;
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
            Column = "ORI";
            Name = Efts.Type01_ORI_Name;
            CharType = "AN";
            UpperCase = true;
            Enabled = false;
            // Length takes a pair here, 8 and 12, where GMT, NSR and VER pass only a single
            // number.
            Length = new(8,12);
            Description = Efts.Type01_ORI_Description;
        }
    }
}
