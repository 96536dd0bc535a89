/*
 * Declares the RBTD field rule as one column with character type "D" but, unlike RBSD, no
 * DateFormat of its own, so DateFormat keeps the value ColumnValidation gives it.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBTD : FieldValidation
{
    public RBTD()
    {
        Field = "RBTD";
        RecordNumber = 2049;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBTD";
            this.Name = Properties.Efts.RBTD_Name;
            this.CharType = "D";
            this.Description = Properties.Efts.RBTD_Description;
        }
    }
}
