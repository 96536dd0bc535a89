/*
 * Declares the rule for the Transaction field TOT at record number 4, occurring once. It holds one
 * disabled uppercase column whose Length is given 1 and 16.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class TOT : FieldValidation
{
    public TOT()
    {
        Field = "TOT";
        RecordType = RecordType.Transaction;
        RecordNumber = 4;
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
            Column = "TOT";
            Name = Efts.Type01_TOT_Name;
            // Like GNS and QR, this column sets no CharType. Besides its texts, only UpperCase,
            // Enabled and Length are set on it.
            UpperCase = true;
            Enabled = false;
            Length = new(1,16);
            Description = Efts.Type01_TOT_Description;
        }
    }
}
