/*
 * Describes the SAP field of the Photograph record, numbered 13. The outer class sets the tag,
 * record type and record number and adds one Column with itself as parent. That column combines a
 * numeric CharType, a length of 1 to 2, and a list of four allowable codes labelled from resource
 * strings.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type10
{
    public class SAP : Serialization.FieldValidation
    {
        public SAP() : base()
        {
            this.Field = "SAP";
            this.RecordType = Enums.RecordType.Photograph;
            this.RecordNumber = 13;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this),
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "SAP";
                this.Name = Properties.Efts.Type10_SAP_Name;
                this.CharType = "N";
                // Every listed code has exactly two characters, so the upper bound of 2 is just
                // wide enough for the list.
                this.Length = new MinMax(1, 2, false);
                this.Description = Properties.Efts.Type10_SAP_Description;
                // The codes are not contiguous: "30", "40", "50" and "51" have entries, while
                // values such as "31" or "45" match none.
                this.Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new Serialization.AllowableValueCollection()
                    {
                        new Serialization.AllowableValueLine("30", Properties.Efts.Type10_SAP_Values_0),
                        new Serialization.AllowableValueLine("40", Properties.Efts.Type10_SAP_Values_1),
                        new Serialization.AllowableValueLine("50", Properties.Efts.Type10_SAP_Values_2),
                        new Serialization.AllowableValueLine("51", Properties.Efts.Type10_SAP_Values_3),
                    }
                };
            }
        }
    }
}
