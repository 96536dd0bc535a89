/*
 * Declares the POB field rule as one column whose length is set with MinMax(2) and whose accepted
 * values are built from PlaceOfBirthTable.List, marked required.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class POB : FieldValidation
{
    public POB()
    {
        Field = "POB";
        RecordNumber = 20;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent)
            : base(parent)
        {
            this.Column = "POB";
            this.Name = Properties.Efts.POB_Name;
            this.Description = Properties.Efts.POB_Description;
            this.Length = new MinMax(2);
            // The list is converted on each construction, so the accepted values follow the
            // table's contents instead of an inline copy.
            this.Values = global::CyvaTro.Efts.Tables.AllowableValuesConverter.ToValidationValues(Tables.PlaceOfBirthTable.List, required: true);
        }
    }
}
