/*
 * Declares the RBC field rule as one column limited to a length of 1 to 2 and to a required list
 * of five codes, each paired with a localized description from the Efts resources.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBC : FieldValidation
{
    public RBC()
    {
        Field = "RBC";
        RecordNumber = 2065;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBC";
            this.Name = Properties.Efts.RBC_Name;
            // The length range fits the mix of one-letter codes (I, J, S) and two-letter codes
            // (CI, CS) in the list below.
            this.Length = new MinMax(1, 2);
            this.Description = Properties.Efts.RBC_Description;
            // Each AllowableValueLine pairs a code, first in the object array, with its resource
            // text, second.
            this.Values = new global::CyvaTro.Efts.Serialization.AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection
                {
                    new AllowableValueLine(new object[] { "I", Properties.Efts.RBC_Values_0 }),
                    new AllowableValueLine(new object[] { "J", Properties.Efts.RBC_Values_1 }),
                    new AllowableValueLine(new object[] { "CI", Properties.Efts.RBC_Values_2 }),
                    new AllowableValueLine(new object[] { "CS", Properties.Efts.RBC_Values_3 }),
                    new AllowableValueLine(new object[] { "S", Properties.Efts.RBC_Values_4 })
                }
            };
        }
    }
}
