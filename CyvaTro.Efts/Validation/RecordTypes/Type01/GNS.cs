/*
 * Declares the rule for the Transaction field GNS at record number 18. It holds a single column
 * whose required value is taken from a fixed list of two keyed entries.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class GNS : FieldValidation
{
    public GNS()
    {
        Field = "GNS";
        RecordType = RecordType.Transaction;
        RecordNumber = 18;
        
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
            Column = "GNS";
            Name = Efts.Type01_GNS_Name;
            // The two numbers fit the two keys exactly: "ISO" has three characters and "GENC" has
            // four.
            Length = new(3,4);
            Description = Efts.Type01_GNS_Description;
            
            // Required is true and the list is not marked Sorted. Each entry pairs a key with its
            // text from Efts, so "ISO" goes with Values_0 and "GENC" with Values_1.
            Values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection =
                [
                    new("ISO", Efts.Type01_GNS_Values_0),
                    new("GENC", Efts.Type01_GNS_Values_1),
                ],
            };
        }
    }
}
