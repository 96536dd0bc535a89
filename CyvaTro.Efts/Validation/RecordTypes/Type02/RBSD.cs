/*
 * Declares the RBSD field rule as one column with character type "D" and date format yyyyMMdd, a
 * .NET custom pattern of eight digits: four for the year, then two each for month and day.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBSD : FieldValidation
{
    public RBSD()
    {
        Field = "RBSD";
        RecordNumber = 2054;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBSD";
            this.Name = Properties.Efts.RBSD_Name;
            this.CharType = "D";
            this.DateFormat = "yyyyMMdd";
            this.Description = Properties.Efts.RBSD_Description;
        }
    }
}
