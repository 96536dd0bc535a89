/*
 * Declares the RBNF field rule as one column with character type "N" and a required list of the
 * three codes 1, 2 and 3, each paired with a named Efts resource text.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RBNF : FieldValidation
{
    public RBNF()
    {
        Field = "RBNF";
        RecordNumber = 2062;
        var columns = new ColumnValidationCollection();
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RBNF";
            this.Name = Properties.Efts.RBNF_Name;
            // The codes below are strings, not numbers, so the list holds "1" through "3" as text
            // while the character type is set separately here.
            this.CharType = "N";
            this.Description = Properties.Efts.RBNF_Description;
            this.Values = new global::CyvaTro.Efts.Serialization.AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection
                {
                    new AllowableValueLine(new object[] { "1", Properties.Efts.RBNF_Values_PreNotification }),
                    new AllowableValueLine(new object[] { "2", Properties.Efts.RBNF_Values_TriggeringEvent }),
                    new AllowableValueLine(new object[] { "3", Properties.Efts.RBNF_Values_IdentityHistory })
                }
            };
        }
    }
}
