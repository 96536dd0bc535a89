/*
 * Describes the ISR field of the Signature record, numbered 5. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent. The column gives a
 * numeric CharType and two allowable codes, "0" and "1", each labelled from resource strings.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type08
{
    public class ISR : Serialization.FieldValidation
    {
        public ISR() : base()
        {
            this.Field = "ISR";
            this.RecordType = Enums.RecordType.Signature;
            this.RecordNumber = 5;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                 new Column(this)
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "ISR";
                this.Name = Properties.Efts.Type08_ISR_Name;
                // No Length is assigned, so it stays as the base constructor leaves it. Only the
                // two one-character codes below describe the content.
                this.CharType = "N";

                this.Description = Properties.Efts.Type08_ISR_Description;
                this.Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new Serialization.AllowableValueCollection()
                    {
                        new Serialization.AllowableValueLine("0", Properties.Efts.Type08_ISR_Values_0),
                        new Serialization.AllowableValueLine("1", Properties.Efts.Type08_ISR_Values_1),
                    }
                };
            }
        }
    }
}
