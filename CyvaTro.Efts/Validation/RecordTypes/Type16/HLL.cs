/*
 * Describes the HLL field of UserDefined records, record number 6, as a single "N" column of the
 * same name whose length runs from 2 to 5.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class HLL : FieldValidation
    {
        public HLL()
        {
            Field = "HLL";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 6;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "HLL";
                Name = Efts.Type16_HLL_Name;
                CharType = "N";
                // For example, "123" has 3 characters and sits inside MinMax(2, 5), while a single
                // digit is one character short of the minimum.
                Length = new MinMax(2, 5);
                Description = Efts.Type16_HLL_Description;
            }
        }
    }
}
