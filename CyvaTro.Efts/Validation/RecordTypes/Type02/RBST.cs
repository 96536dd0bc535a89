/*
 * Declares the RBST field rule as one column with character type "AN" and a length range of 1 to
 * 2, given without any list of allowed values; type and length are the only constraints
 * configured.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBST : FieldValidation
{
    public RBST()
    {
        Field = "RBST";
        RecordNumber = 2071;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBST";
            this.Name = Properties.Efts.RBST_Name;
            this.CharType = "AN";
            this.Length = new MinMax(1, 2);
            this.Description = Properties.Efts.RBST_Description;
        }
    }
}
