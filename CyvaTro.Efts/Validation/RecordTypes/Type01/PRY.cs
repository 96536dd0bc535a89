/*
 * Declares the rule for the Transaction field PRY at record number 6. It holds one numeric column
 * whose value comes from a required list of nine entries, with "4" as its default.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class PRY : FieldValidation
{
    public PRY()
    {
        Field = "PRY";
        RecordType = RecordType.Transaction;
        RecordNumber = 6;
        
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
            // No Length is set for this column, and each allowed key is a single digit.
            Column = "PRY";
            Name = Efts.Type01_PRY_Name;
            // The default "4" is the fourth entry of the list below, whose keys run in order from
            // "1" to "9".
            Default = "4";
            CharType = "N";
            Description = Efts.Type01_PRY_Description;
            // Each key pairs with the Efts text one index lower, so "1" maps to
            // Type01_PRY_Values_0 and "9" maps to Type01_PRY_Values_8. Sorted is false.
            Values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection =
                [               
                    new("1", Efts.Type01_PRY_Values_0),
                    new("2", Efts.Type01_PRY_Values_1),
                    new("3", Efts.Type01_PRY_Values_2),
                    new("4", Efts.Type01_PRY_Values_3),
                    new("5", Efts.Type01_PRY_Values_4),
                    new("6", Efts.Type01_PRY_Values_5),
                    new("7", Efts.Type01_PRY_Values_6),
                    new("8", Efts.Type01_PRY_Values_7),
                    new("9", Efts.Type01_PRY_Values_8),
                ],
            };
        }
    }
}
