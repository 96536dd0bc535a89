/*
 * Declares the rule for the Transaction field AppointmentId at record number 90, under the
 * Scheduling namespace. It holds one ANS column with Length given 1 and 30.
 */
using System.ComponentModel;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01.Scheduling;

using Efts = CyvaTro.Efts.Validation.Properties.Efts;

public class AppointmentId : FieldValidation
{
    public AppointmentId()
    {
        Field = "AppointmentId";
        RecordType = RecordType.Transaction;
        RecordNumber = 90;
        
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
            Column = "AppointmentId";
            Name = Efts.Type01_Scheduling_AppointmentId_Name;
            CharType = "ANS";
            // The column tag AppointmentId matches the Field name. Name and Description come from
            // the Type01_Scheduling_ entries in Efts rather than the plain Type01_ ones.
            Length = new(1,30);
            Description = Efts.Type01_Scheduling_AppointmentId_Description;
        }
    }
}
