/*
 * Checks how many non-null rows a field holds against its configured occurrence range and returns
 * the first message that applies, or null.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Standard;
using System.Linq;

namespace CyvaTro.Efts.Validations.FieldValidations
{
    public class Occurrences : FieldValidationFunction
    {
        public Occurrences(FieldValidation fieldValidation) : base(fieldValidation)
        {
            ValidatesOnTargetUpdated = true;
        }

        public override string Validate(Field field)
        {
            // When OccurrenceIf is set, its result overwrites Occurrences.Minimum on the shared
            // FieldValidation on every call, making the field required (1) or optional (0); the
            // earlier minimum is not kept.
            if (FieldValidation.OccurrenceIf != null)
            {
                FieldValidation.Occurrences.Minimum = FieldValidation.OccurrenceIf()
                    ? 1
                    : 0;
            }

            // A null field counts as zero rows, and only the minimum is checked.
            if (field == null)
            {
                if (FieldValidation.Occurrences.Minimum > 0)
                {
                    return FieldValidation.Name + " " + Resources.Required + ".";
                }
                
                return null;
            }

            // Rows for which IsNull is true do not count; the query is lazy and is enumerated
            // again by each later check.
            var fieldsWithData = field.Where(x => !x.IsNull());
            var count = fieldsWithData.Count();

            // An exact requirement, where minimum equals maximum, has its own wording: with both
            // at 3 and 2 rows it asks for 3 rows, and with both at 1 it gives the Required
            // message.
            if (count != FieldValidation.Occurrences.Minimum && FieldValidation.Occurrences.Minimum == FieldValidation.Occurrences.Maximum)
            {
                if (FieldValidation.Occurrences.Minimum == 1)
                {
                    return FieldValidation.Name + " " + Resources.Required + ".";
                }
                
                return $"{FieldValidation.Name} needs {FieldValidation.Occurrences.Minimum} rows.";
            }

            // Reached for ranges or for exact counts that are met; with minimum 1 and maximum 4,
            // zero rows fail here and five rows fail on the next check.
            if (fieldsWithData.Count() < FieldValidation.Occurrences.Minimum)
            {
                return $"{FieldValidation.Name} needs at least {FieldValidation.Occurrences.Minimum} rows.";
            }

            if (fieldsWithData.Count() > FieldValidation.Occurrences.Maximum)
            {
                return $"{FieldValidation.Name} needs at most {FieldValidation.Occurrences.Maximum} rows.";
            }

            return null;
        }
    }
}
