/*
 * Describes the UDI field of UserDefined records, record number 3, as one "AN" column of the same
 * name that is 1 to 35 characters long.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class UDI : FieldValidation
    {
        public UDI()
        {
            Field = "UDI";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 3;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "UDI";
                Name = Efts.Type16_UDI_Name;
                CharType = "AN";
                // The range runs from a single character up to 35, so a 36-character value lies
                // one character outside it.
                Length = new MinMax(1, 35);
                Description = Efts.Type16_UDI_Description;
            }

        }
    }
}
