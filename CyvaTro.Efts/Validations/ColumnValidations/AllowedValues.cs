/*
 * Checks a string value against the column's allowable values and returns null on a match or when
 * no list is configured. Otherwise it returns a message naming the column and the rejected value.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System;

namespace CyvaTro.Efts.Validations.ColumnValidations
{
    public class AllowedValues : ColumnValidationFunction
    {
        public AllowedValues(ColumnValidation columnValidation) : base(columnValidation)
        {
        }

        public override string Validate(object value)
        {
            var s = value as string;
            
            if (s == null)
                return null;

            // A missing or empty list means no restriction, so every string passes.
            if ((this.ColumnValidation.Values?.AllowableValueCollection?.Count ?? 0) == 0)
            {
                return null;
            }

            var allowableValueCollection = this.ColumnValidation.Values.AllowableValueCollection;

            // Keys are compared with the StringComparison configured on the column's values, so
            // case handling depends on that setting.
            if (allowableValueCollection.Exists(x => string.Equals(x.Key, s, this.ColumnValidation.Values.StringComparison)))
            {
                return null;
            }

            

            return string.Format(ValidationMessages.AllowedValuesValidation, this.ColumnValidation.Name, s);
        }
    }
}
