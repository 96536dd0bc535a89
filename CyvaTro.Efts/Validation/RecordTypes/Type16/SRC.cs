/*
 * Describes the SRC field of UserDefined records, record number 4, as one "AN" column of the same
 * name that is 9 to 20 characters long.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class SRC : FieldValidation
    {
        public SRC()
        {
            Field = "SRC";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 4;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "SRC";
                Name = Efts.Type16_SRC_Name;
                CharType = "AN";
                // A 9-character value is the shortest that fits and a 20-character value the
                // longest, so 8 or 21 characters fall outside the range.
                Length = new MinMax(9, 20);
                Description = Efts.Type16_SRC_Description;
            }

        }
    }
}
