/*
 * Describes the SRT field of the Signature record, numbered 4. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent. That column gives a
 * numeric CharType and three allowable codes, "0", "1" and "2", each labelled from resource
 * strings.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type08
{
    public class SRT : Serialization.FieldValidation
    {
        public SRT() : base()
        {
            this.Field = "SRT";
            this.RecordType = Enums.RecordType.Signature;
            this.RecordNumber = 4;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                 new Column(this)
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "SRT";
                this.Name = Properties.Efts.Type08_SRT_Name;
                // No Length is assigned here, so it stays as the base constructor sets it. Each
                // listed code is a single character, and a value such as "3" matches no entry.
                this.CharType = "N";

                this.Description = Properties.Efts.Type08_SRT_Description;
                this.Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new Serialization.AllowableValueCollection()
                    {
                        new Serialization.AllowableValueLine("0", Properties.Efts.Type08_SRT_Values_0),
                        new Serialization.AllowableValueLine("1", Properties.Efts.Type08_SRT_Values_1),
                        new Serialization.AllowableValueLine("2", Properties.Efts.Type08_SRT_Values_2),
                    }
                };
            }
        }
    }
}
