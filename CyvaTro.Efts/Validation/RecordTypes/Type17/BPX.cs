/*
 * Declares the validation for field BPX of record type Irises, record number 12, with one numeric
 * column whose value is required and must be one of 1, 8 or 24. The constructor fills in the field
 * metadata first and then builds the column, passing itself in so the column can reach its parent.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type17
{
    public class BPX : FieldValidation
    {
        public BPX()
        {
            Field = "BPX";
            RecordType = Enums.RecordType.Irises;
            RecordNumber = 12;

            Columns = new ColumnValidationCollection()
            {
                new BPX.Column(this)
            };
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "BPX";
                Name = Properties.Efts.Type17_BPX_Name;
                CharType = "N";
                // One to two characters covers every allowed value: "1" and "8" are one character
                // and "24" is two.
                Length = new MinMax(1, 2);
                Description = Properties.Efts.Type17_BPX_Description;
                Values = new Serialization.AllowableValues
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new AllowableValueCollection
                    {
                        new AllowableValueLine("1", Properties.Efts.Type17_BPX_Values_0),
                        new AllowableValueLine("8", Properties.Efts.Type17_BPX_Values_1),
                        new AllowableValueLine("24", Properties.Efts.Type17_BPX_Values_2)
                    }
                };
            }
        }
    }
}
