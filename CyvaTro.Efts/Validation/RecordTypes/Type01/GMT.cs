/*
 * Declares the validation rule for the Transaction record's GMT field at record number 14. It
 * holds one column of type AN with Length given 15 and a date pattern.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class GMT : FieldValidation
{
    public GMT()
    {
        Field = "GMT";
        RecordType = RecordType.Transaction;
        RecordNumber = 14;
        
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
            Column = "GMT";
            Name = Efts.Type01_GMT_Name;
            CharType = "AN";
            Length = new(15);
            Description = Efts.Type01_GMT_Description;
            // The pattern yyyyMMddHHmmssZ counts 4+2+2+2+2+2+1 = 15 characters, the same number
            // passed to Length above.
            DateFormat = "yyyyMMddHHmmssZ";
        }
    }
}
