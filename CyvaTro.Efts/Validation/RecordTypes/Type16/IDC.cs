/*
 * Describes the IDC field of UserDefined records, record number 2, as one "N" column of the same
 * name that is one or two characters long.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class IDC : FieldValidation
    {
        public IDC()
        {
            Field = "IDC";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 2;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "IDC";
                Name = Efts.Type16_IDC_Name;
                CharType = "N";
                // Both "7" and "12" fit MinMax(1, 2), while a three-digit value such as "100" is
                // one character over.
                Length = new MinMax(1, 2);
                Description = Efts.Type16_IDC_Description;
            }
        }
    }
}
