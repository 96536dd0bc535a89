/*
 * Declares the RAR field rule as a single column that sets only its identifier, name and
 * description, leaving character type, length and allowed values at the values the base class
 * gives them.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RAR : FieldValidation
{
    public RAR()
    {
        Field = "RAR";
        RecordNumber = 2047;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RAR";
            this.Name = Properties.Efts.RAR_Name;
            this.Description = Properties.Efts.RAR_Description;
        }
    }
}
