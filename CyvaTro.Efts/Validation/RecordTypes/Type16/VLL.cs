/*
 * Describes the VLL field of UserDefined records, record number 7, as one "N" column of the same
 * name whose length runs from 2 to 5.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class VLL : FieldValidation
    {
        public VLL()
        {
            Field = "VLL";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 7;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "VLL";
                Name = Efts.Type16_VLL_Name;
                CharType = "N";
                // These limits, "N" with MinMax(2, 5), are the same as those of the HLL column, so
                // a one-digit value lies one character below the minimum.
                Length = new MinMax(2, 5);
                Description = Efts.Type16_VLL_Description;
            }
        }
    }
}
