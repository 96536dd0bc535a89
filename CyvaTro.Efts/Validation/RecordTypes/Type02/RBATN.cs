/*
 * Declares the RBATN field rule as one free-text column with character type "ANS" and a length
 * range of 3 to 50, with no list of allowed values.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBATN : FieldValidation
{
    public RBATN()
    {
        Field = "RBATN";
        // Field and Column carry the same identifier string, as in the other field rules here.
        RecordNumber = 2070;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBATN";
            this.Name = Properties.Efts.RBATN_Name;
            this.CharType = "ANS";
            this.Length = new MinMax(3, 50);
            this.Description = Properties.Efts.RBATN_Description;
        }
    }
}
