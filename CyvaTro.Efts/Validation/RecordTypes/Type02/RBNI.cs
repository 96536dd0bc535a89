/*
 * Declares the RBNI field rule as one column with character type "N" and a length range of 4 to
 * 24, with no value list; RBSI is configured the same way.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBNI : FieldValidation
{
    public RBNI()
    {
        Field = "RBNI";
        RecordNumber = 2041;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBNI";
            this.Name = Properties.Efts.RBNI_Name;
            this.CharType = "N";
            this.Length = new MinMax(4, 24);
            this.Description = Properties.Efts.RBNI_Description;
        }
    }
}
