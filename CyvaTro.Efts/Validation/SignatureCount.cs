/*
 * Reports absent applicant and official signatures according to the minimum occurrences of the
 * signature rule. No errors come back when that rule is absent or its minimum is 0.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Collections.Generic;

namespace CyvaTro.Efts.Validation
{
    public static class SignatureCount
    {
        public static IEnumerable<string> Validate(EftsFile eftsFile)
        {
            var errors = new List<string>();

            const SignatureType official = SignatureType.Official;
            const SignatureType subject = SignatureType.Subject;

            if (!eftsFile.Validation.ContainsKey(RecordType.Signature))
                return errors;
            
            var sm = eftsFile.Validation[RecordType.Signature];
            if (sm.Occurrences.Minimum == 0)
                return errors;

            var officialSignature = eftsFile.Signatures[official];
            var subjectSignature = eftsFile.Signatures[subject];

            // A minimum of exactly 1 requires only the subject's signature; the official one may
            // be absent.
            if (sm.Occurrences.Minimum == 1)
            {
                if (subjectSignature == null)
                {
                    errors.Add(ValidationMessages.ApplicantSignatureMissing);
                }
            }
            else
            {
                // Any other minimum, such as 2, requires both signatures, and each absent one adds
                // its own message.
                if (subjectSignature == null)
                {
                    errors.Add(ValidationMessages.ApplicantSignatureMissing);
                }
                if (officialSignature == null)
                {
                    errors.Add(ValidationMessages.OfficialSignatureMissing);
                }
            }

            return errors;
        }
    }
}
