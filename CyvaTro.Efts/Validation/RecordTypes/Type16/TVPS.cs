/*
 * Describes the TVPS field of UserDefined records, record number 10, as one "N" column of the same
 * name holding one to five characters.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class TVPS : FieldValidation
    {
        public TVPS()
        {
            Field = "TVPS";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 10;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "TVPS";
                Name = Efts.Type16_TVPS_Name;
                CharType = "N";
                // These limits, "N" with MinMax(1, 5), are the same as those of the SHPS, SVPS and
                // THPS columns, so a six-digit value lies outside them.
                Length = new MinMax(1, 5);
                Description = Efts.Type16_TVPS_Description;
            }
        }
    }
}
