/*
 * Declares the RBT field rule as one column that combines a character type of "NS" with the extra
 * special character 0x1E, a length range of 1 to 200 and a required list of twelve codes, "1" to
 * "12", each with a numbered Efts resource text.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBT : FieldValidation
{
    public RBT()
    {
        Field = "RBT";
        RecordNumber = 2040;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBT";
            this.Name = Properties.Efts.RBT_Name;
            this.CharType = "NS";
            // SpecialChars holds the single non-printing control character 0x1E on top of the "NS"
            // character type; dropping it would leave only what "NS" alone permits.
            this.SpecialChars = "\x1E";
            this.Length = new MinMax(1, 200);
            this.Description = Properties.Efts.RBT_Description;
            // Resource indices are one lower than their codes: code "1" maps to RBT_Values_0 and
            // code "12" to RBT_Values_11, so each code must stay beside its own resource when
            // lines are added or moved.
            this.Values = new global::CyvaTro.Efts.Serialization.AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection
                {
                    new AllowableValueLine(new object[] { "1", Properties.Efts.RBT_Values_0 }),
                    new AllowableValueLine(new object[] { "2", Properties.Efts.RBT_Values_1 }),
                    new AllowableValueLine(new object[] { "3", Properties.Efts.RBT_Values_2 }),
                    new AllowableValueLine(new object[] { "4", Properties.Efts.RBT_Values_3 }),
                    new AllowableValueLine(new object[] { "5", Properties.Efts.RBT_Values_4 }),
                    new AllowableValueLine(new object[] { "6", Properties.Efts.RBT_Values_5 }),
                    new AllowableValueLine(new object[] { "7", Properties.Efts.RBT_Values_6 }),
                    new AllowableValueLine(new object[] { "8", Properties.Efts.RBT_Values_7 }),
                    new AllowableValueLine(new object[] { "9", Properties.Efts.RBT_Values_8 }),
                    new AllowableValueLine(new object[] { "10", Properties.Efts.RBT_Values_9 }),
                    new AllowableValueLine(new object[] { "11", Properties.Efts.RBT_Values_10 }),
                    new AllowableValueLine(new object[] { "12", Properties.Efts.RBT_Values_11 })
                }
            };
        }
    }
}
