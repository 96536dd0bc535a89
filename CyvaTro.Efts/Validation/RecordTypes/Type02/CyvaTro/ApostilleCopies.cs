/*
 * Defines the validation for field 814, which has a single column allowing one or two characters
 * of type N. The column is visible only when the attached EftsFile returns a non-null
 * ApostilleCountry for indexes 0 and 0, so its display depends on that other field.
 */
using CyvaTro.Efts.Validations.ColumnValidations;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro
{
    public class ApostilleCopies : Serialization.FieldValidation
    {
        public ApostilleCopies() : base()
        {
            Field = nameof(ApostilleCopies);
            RecordNumber = 814;
            Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this),
            };
        }

        public new class Column : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = nameof(ApostilleCopies);
                Name = Properties.Efts.Type02_CyvaTro_ApostilleCopies_Name;
                CharType = "N";
                Description = Properties.Efts.Type02_CyvaTro_ApostilleCopies_Description;
                Length = new(min: 1, max: 2);

                // Because of the ?. operator, a column with no EftsFile compares null to null and
                // stays hidden instead of throwing.
                VisibleIf = () => EftsFile?.GetField<ApostilleCountry>(0, 0) != null;
            }
        }
    }
}
