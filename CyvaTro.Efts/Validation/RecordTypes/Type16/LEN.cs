/*
 * Describes the LEN field of UserDefined records, record number 1, as one "N" column of the same
 * name holding four to eight characters.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class LEN : FieldValidation
    {
        public LEN()
        {
            Field = "LEN";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 1;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "LEN";
                Name = Efts.Type16_LEN_Name;
                CharType = "N";
                // For example, "1024" meets the lower bound of 4 exactly, while "123" is one
                // character short of it and a nine-digit value is one over the upper bound.
                Length = new MinMax(4, 8);
                Description = Efts.Type16_LEN_Description;
            }
        }
    }
}
