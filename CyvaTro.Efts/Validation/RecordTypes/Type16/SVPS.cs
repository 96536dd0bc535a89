/*
 * Describes the SVPS field of UserDefined records, record number 17, as one "N" column of the same
 * name holding one to five characters.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class SVPS : FieldValidation
    {
        public SVPS()
        {
            Field = "SVPS";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 17;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "SVPS";
                Name = Efts.Type16_SVPS_Name;
                CharType = "N";
                // With MinMax(1, 5), the five-character "12345" fits, while "123456" is one
                // character over.
                Length = new MinMax(1, 5);
                Description = Efts.Type16_SVPS_Description;

            }
        }
    }
}
