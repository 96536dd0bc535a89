/*
 * Declares the rule for the Transaction field VER at record number 2, right after LEN. It holds
 * one disabled numeric column whose required value comes from a list of eight keys.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class VER : FieldValidation
{
    public VER()
    {
        Field = "VER";
        RecordType = RecordType.Transaction;
        RecordNumber = 2;
        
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
            Column = "VER";
            Name = Efts.Type01_VER_Name;
            CharType = "N";
            Enabled = false;
            // Every listed key is four digits, such as "0502", which fits a Length of 4 and the N
            // type.
            Length = new(4);
            Description = Efts.Type01_VER_Description;
            // The keys are written in descending order, from "0502" down to "0100", and Sorted is
            // false. Their texts run from Type01_VER_Values_0 through Type01_VER_Values_7 in the
            // same order.
            Values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection =
                [
                    new("0502", Efts.Type01_VER_Values_0),
                    new("0501", Efts.Type01_VER_Values_1),
                    new("0500", Efts.Type01_VER_Values_2),
                    new("0400", Efts.Type01_VER_Values_3),
                    new("0300", Efts.Type01_VER_Values_4),
                    new("0201", Efts.Type01_VER_Values_5),
                    new("0200", Efts.Type01_VER_Values_6),
                    new("0100", Efts.Type01_VER_Values_7),
                ],
            };
        }
    }
}
