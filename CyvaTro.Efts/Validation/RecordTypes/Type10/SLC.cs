/*
 * Describes the SLC field of the Photograph record, numbered 8. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent. That column gives a
 * numeric CharType and three allowable codes, "0", "1" and "2", each labelled from resource
 * strings.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    public class SLC : Serialization.FieldValidation
    {
        public SLC() : base()
        {
            this.Field = "SLC";
            this.RecordType = Enums.RecordType.Photograph;
            this.RecordNumber = 8;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this),
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "SLC";
                this.Name = Properties.Efts.Type10_SLC_Name;
                this.CharType = "N";
                // No Length is assigned before the description, so the column keeps the base
                // constructor's Length. Only the one-character codes below describe the content.
                this.Description = Properties.Efts.Type10_SLC_Description;
                this.Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new Serialization.AllowableValueCollection()
                    {
                        new Serialization.AllowableValueLine("0", Properties.Efts.Type10_SLC_Values_0),
                        new Serialization.AllowableValueLine("1", Properties.Efts.Type10_SLC_Values_1),
                        new Serialization.AllowableValueLine("2", Properties.Efts.Type10_SLC_Values_2),
                    }
                };
            }
        }
    }
}
