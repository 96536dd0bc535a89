/*
 * Declares the RBMI field rule as one column whose only constraint is a required list of six
 * one-letter codes, R, D, A, C, N and U, each described by a numbered Efts resource.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBMI : FieldValidation
{
    public RBMI()
    {
        Field = "RBMI";
        RecordNumber = 2039;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBMI";
            this.Name = Properties.Efts.RBMI_Name;
            this.Description = Properties.Efts.RBMI_Description;
            // The resource names run RBMI_Values_0 to RBMI_Values_5 in the same order as the
            // codes, so the index in a name does not equal the code letter; when editing, keep
            // each code beside its own resource.
            this.Values = new global::CyvaTro.Efts.Serialization.AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection
                {
                    new AllowableValueLine(new object[] { "R", Properties.Efts.RBMI_Values_0 }),
                    new AllowableValueLine(new object[] { "D", Properties.Efts.RBMI_Values_1 }),
                    new AllowableValueLine(new object[] { "A", Properties.Efts.RBMI_Values_2 }),
                    new AllowableValueLine(new object[] { "C", Properties.Efts.RBMI_Values_3 }),
                    new AllowableValueLine(new object[] { "N", Properties.Efts.RBMI_Values_4 }),
                    new AllowableValueLine(new object[] { "U", Properties.Efts.RBMI_Values_5 })
                }
            };
        }
    }
}
