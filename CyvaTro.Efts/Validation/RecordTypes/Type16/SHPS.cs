/*
 * Describes the SHPS field of UserDefined records, record number 16, as one "N" column of the same
 * name holding one to five characters.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class SHPS : FieldValidation
    {
        public SHPS()
        {
            Field = "SHPS";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 16;
            // The single column receives this field as its parent while the constructor is still
            // running, and only after that is the collection stored in Columns.
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "SHPS";
                Name = Efts.Type16_SHPS_Name;
                CharType = "N";
                Length = new MinMax(1, 5);
                Description = Efts.Type16_SHPS_Description;
            }
        }
    }
}
