/*
 * Declares the RBR field rule as a single column that sets only its identifier, name and
 * description; character type, length and allowed values keep the values ColumnValidation gives
 * them, as in RAR.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBR : FieldValidation
{
    public RBR()
    {
        Field = "RBR";
        RecordNumber = 2020;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBR";
            this.Name = Properties.Efts.RBR_Name;
            this.Description = Properties.Efts.RBR_Description;
        }
    }
}
