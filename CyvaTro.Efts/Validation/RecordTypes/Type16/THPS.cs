/*
 * Describes the THPS field of UserDefined records, record number 9, as one "N" column of the same
 * name holding one to five characters.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class THPS : FieldValidation
    {
        public THPS()
        {
            Field = "THPS";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 9;
            // The column is built with this field as parent before Columns is assigned, so Field,
            // RecordType and RecordNumber are already in place when it is built.
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "THPS";
                Name = Efts.Type16_THPS_Name;
                CharType = "N";
                Length = new MinMax(1, 5);
                Description = Efts.Type16_THPS_Description;
            }
        }
    }
}
