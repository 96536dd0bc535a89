/*
 * Declares the RBSI field rule as one column with character type "N" and a length range of 4 to
 * 24, with no value list, matching the setup of RBNI.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBSI : FieldValidation
{
    public RBSI()
    {
        Field = "RBSI";
        RecordNumber = 2048;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBSI";
            this.Name = Properties.Efts.RBSI_Name;
            this.CharType = "N";
            this.Length = new MinMax(4, 24);
            this.Description = Properties.Efts.RBSI_Description;
        }
    }
}
