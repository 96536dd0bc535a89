/*
 * Declares the RAC field rule as one column named RAC that takes its name and description from the
 * Races resources and its accepted values from an RAC_Values instance instead of an inline list.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RAC : FieldValidation
{
    public RAC()
    {
        Field = "RAC";
        RecordNumber = 25;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent)
            : base(parent)
        {
            this.Column = "RAC";
            this.Name = Properties.Races.Name;
            this.Description = Properties.Races.Description;
            this.Values = new RAC_Values();
        }
    }
}
