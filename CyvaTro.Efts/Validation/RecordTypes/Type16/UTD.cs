/*
 * Describes the UTD field of UserDefined records, record number 5, as one "D" column of the same
 * name with the default "@Today" and no length limit set.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Validation = CyvaTro.Efts.Validation.Properties;

    public class UTD : FieldValidation
    {
        public UTD()
        {
            Field = "UTD";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 5;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "UTD";
                Name = Validation.Efts.Type16_UTD_Name;
                // "@Today" is stored as plain text in Default and is not expanded by this class.
                // The resource texts come through the Validation alias for the Properties
                // namespace.
                Default = "@Today";
                CharType = "D";
                Description = Validation.Efts.Type16_UTD_Description;
            }
        }
    }
}
