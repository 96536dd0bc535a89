/*
 * Required-value check for a column inside a field that can repeat. It decides from the parent
 * field's occurrences, not from the single value alone.
 */
using System;
using System.Linq;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class MandatoryMultiRow : ColumnValidationFunction
    {
        public MandatoryMultiRow(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string? Validate(object? value)
        {
            if (ColumnValidation == null)
                return null;

            if (!ColumnValidation.Mandatory.GetValueOrDefault()) return null;
            if (value is DateTime or int) return null;
            if (!string.IsNullOrEmpty((string?)value)) return null;

            var field = ColumnValidation.ParentValidation!.GetField();
            // When the minimum number of occurrences is zero, an absent or null field passes.
            if (ColumnValidation.ParentValidation.Occurrences!.Minimum == 0)
                if (field == null || field.IsNull)
                    return null;

            // When enough non-null occurrences exist and the last occurrence is null, the empty
            // value is taken as a trailing blank row and passes. For example, minimum 1 with the
            // occurrences filled, then blank, passes.
            var count = field?.Count(x => !x.IsNull());
            if (count >= ColumnValidation.ParentValidation.Occurrences.Minimum)
                if (field![^1].IsNull())
                    return null;

            return string.Format(ValidationMessages.FieldIsRequired, ColumnValidation.Name);
        }
    }
}
