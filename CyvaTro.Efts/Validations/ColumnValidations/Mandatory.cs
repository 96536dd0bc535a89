/*
 * Reports a required-field message when a mandatory column has no value. It first refreshes the
 * Mandatory flag from MandatoryIf when that is set. DateTime and int values, and any non-empty
 * string, count as present.
 */
using System;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class Mandatory : ColumnValidationFunction
    {
        private readonly EftsFile _eftsFile;

        public Mandatory(ColumnValidation columnValidation, EftsFile eftsFile)
            : base(columnValidation)
        {
            _eftsFile = eftsFile;
        }

        public override string? Validate(object? value)
        {
            if (ColumnValidation == null)
                return null;

            // Recomputes the flag on every call and stores it back on the column validation, so
            // later readers see the latest result.
            if (ColumnValidation.MandatoryIf != null)
                ColumnValidation.Mandatory = ColumnValidation.MandatoryIf.Invoke();

            if (!ColumnValidation.Mandatory.GetValueOrDefault()) return null;
            if (value is DateTime or int) return null;
            if (value is string s && !string.IsNullOrEmpty(s)) return null;

           // For an empty value, the parent field is looked up in the file. If its first
           // occurrence has text, the column is missing inside a present field and is reported.
           // Otherwise the result depends on whether the field may occur zero times.
           var field = _eftsFile[ColumnValidation.ParentValidation!.Field];
           if (field?.Count > 0 && field[0].Length > 0)
               return string.Format(ValidationMessages.FieldIsRequired, ColumnValidation.Name);
           return ColumnValidation.ParentValidation.Occurrences!.Minimum == 0
               ? null
               : string.Format(ValidationMessages.FieldIsRequired, ColumnValidation.Name);
        }
    }
}
