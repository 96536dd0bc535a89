/*
 * When the first SOC value of the demographics record is filled in, each MNU subfield whose value
 * begins with "PI-" adds a RemoveTaxIdNumber message, so two such subfields give two identical
 * messages.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Collections.Generic;

namespace CyvaTro.Efts.Validation
{
    public static class TaxPayerIdentificationRule
    {
        public static IEnumerable<string> Validate(EftsFile eftsFile)
        {
            var errors = new List<string>();

            if (string.IsNullOrEmpty(eftsFile[RecordType.Demographics, "SOC", 0, 0]))
            {
                return errors;
            }

            var field = eftsFile[RecordType.Demographics, "MNU"];

            if (field == null)
            {
                return errors;
            }

            foreach (var subField in field)
            {
                // A null subfield value makes the expression null, which is not equal to true, so
                // that subfield is skipped.
                if (subField.Value?.StartsWith("PI-") == true)
                {
                    errors.Add(ValidationMessages.RemoveTaxIdNumber);
                }
            }

            return errors;
        }
    }
}
