/*
 * Declares the RBSL field rule as one multiline column with character type "ANS" and a minimum
 * length of 1; the upper bound is passed as null, and no value list is set.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBSL : FieldValidation
{
    public RBSL()
    {
        Field = "RBSL";
        RecordNumber = 2050;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBSL";
            this.Name = Properties.Efts.RBSL_Name;
            this.CharType = "ANS";
            this.Length = new MinMax(1, null);
            this.Description = Properties.Efts.RBSL_Description;
            this.Multiline = true;
        }
    }
}
