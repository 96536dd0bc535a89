/*
 * Describes the DAT field of UserDefined records as one "N" column of the same name, built with a
 * minimum length of 1 and null passed as its maximum.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Validation = CyvaTro.Efts.Validation.Properties;

    public class DAT : FieldValidation
    {
        public DAT()
        {
            Field = "DAT";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 999;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "DAT";
                // Validation is the alias declared inside this namespace for the Properties
                // namespace. Here it names that namespace instead of the enclosing
                // CyvaTro.Efts.Validation namespace, so the texts are reached as Validation.Efts.
                Name = Validation.Efts.Type16_DAT_Name;
                CharType = "N";
                Length = new MinMax(1, null);
                Description = Validation.Efts.Type16_DAT_Description;
            }
        }
    }
}
