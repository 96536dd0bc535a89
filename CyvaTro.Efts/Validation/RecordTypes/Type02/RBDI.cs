/*
 * Declares the RBDI field rule as one column with a required Y or N value, the display texts
 * coming from the shared Yes and No resources rather than from RBDI-specific entries.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBDI : FieldValidation
{
    public RBDI()
    {
        Field = "RBDI";
        RecordNumber = 2067;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBDI";
            this.Name = Properties.Efts.RBDI_Name;
            this.Description = Properties.Efts.RBDI_Description;
            // No character type or length is set on this column; the two-entry value list is the
            // only constraint given here.
            this.Values = new global::CyvaTro.Efts.Serialization.AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection
                {
                    new AllowableValueLine(new object[] { "Y", global::CyvaTro.Efts.Properties.Resources.Yes }),
                    new AllowableValueLine(new object[] { "N", global::CyvaTro.Efts.Properties.Resources.No })
                }
            };
        }
    }
}
