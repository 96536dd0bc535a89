/*
 * Describes the GCA field of the FingerprintsType7 record. The outer class sets the tag, record
 * type and record number and adds one Column with itself as parent. That column limits the numeric
 * value to a list of two codes, each labelled from resource strings.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
namespace CyvaTro.Efts.Validation.RecordTypes.Type07
{
    public class GCA : Serialization.FieldValidation
    {
        public GCA() : base()
        {
            this.Field = "GCA";
            this.RecordType = Enums.RecordType.FingerprintsType7;
            this.RecordNumber = 8;

            this.Columns = new Serialization.ColumnValidationCollection()
            {
                 new Column(this)
            };
        }

        public class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent, null)
            {
                this.Column = "GCA";
                this.Name = Properties.Efts.Type07_GCA_Name;
                // No Length is assigned, so the column keeps whatever Length the base constructor
                // leaves. The content is described only by the two one-character codes below.
                this.CharType = "N";

                this.Description = Properties.Efts.Type07_GCA_Description;
                this.Values = new Serialization.AllowableValues()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new Serialization.AllowableValueCollection()
                    {
                        new Serialization.AllowableValueLine("0", Properties.Efts.Type07_GCA_Values_0),
                        new Serialization.AllowableValueLine("1", Properties.Efts.Type07_GCA_Values_1),
                    }
                };
            }
        }
    }
}
