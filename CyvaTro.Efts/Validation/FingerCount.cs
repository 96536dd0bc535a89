/*
 * Checks the fingerprint part of an EftsFile and returns error messages as a list. The list is
 * empty when nothing is wrong or when finger counting is switched off in the file's validation
 * settings. Validate first reports an absent capture, then compares the count of captured
 * positions, with slap positions removed, against the configured minimum. It then hands the same
 * list to ValidateAnnotations, which walks every position the capture profile expects and
 * cross-checks it against captured fingerprints and annotations.
 */
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace CyvaTro.Efts.Validation
{
    public static class FingerCount
    {
        public static IEnumerable<string> Validate(EftsFile eftsFile)
        {
            var errors = new List<string>();

            if (!eftsFile.Validation.CountFingers)
                return errors;

            // An absent capture does not end the method; the minimum count and annotation checks
            // below still run and may add further messages.
            if (eftsFile.Fingerprints.CaptureProfile == Enums.CaptureProfile.None || !eftsFile.Fingerprints.Any())
            {
                errors.Add(ValidationMessages.FingerprintsMissing);
            }

            // The rule is looked up by the record type the fingerprints use; with no rule for that
            // type, the minimum count check is skipped.
            var rtv = eftsFile.Validation[eftsFile.Fingerprints.RecordType];
            if (rtv != null)
            {
                // Slap positions are removed before counting, so only the other positions count
                // toward the minimum: with a minimum of 10 and nine such positions plus slaps, the
                // count is 9 and a message quoting 10 is added.
                var fingerPositions = FilterSlapPositions(eftsFile.Fingerprints.GetFingerPositions());
                if (rtv.Occurrences.Minimum > fingerPositions.Length)
                {
                    errors.Add(string.Format(ValidationMessages.FingerprintsMinimum, rtv.Occurrences.Minimum));
                }
            }

            ValidateAnnotations(eftsFile, errors);

            return errors;
        }

        private static void ValidateAnnotations(EftsFile eftsFile, List<string> errors)
        {
            // Only these two Type14 slap profiles count as flat, which widens the cases below
            // where an absent flat position is reported.
            bool flatProfile = eftsFile.Fingerprints.CaptureProfile is Enums.CaptureProfile.Type14Slaps or Enums.CaptureProfile.Type14SlapsBothThumbs;

            foreach (var position in eftsFile.Fingerprints.CaptureProfile.GetExpectedPositions())
            {
                if (eftsFile.Fingerprints.Exists(position))
                {
                    if (eftsFile.Annotations.Exists(position))
                    {
                        // A captured finger may carry an annotation only of type Printable; any
                        // other type returned here is reported for that position.
                        var amp = eftsFile.Annotations.GetAmpAnnotationType(position);
                        if (amp != Enums.AnnotationType.Printable)
                        {
                            errors.Add(string.Format(ValidationMessages.FingerprintAnnotated, position));
                        }
                    }

                    var entryCount = eftsFile.Fingerprints.GetEntryCount(position);
                    // Two or more entries for the same position are reported as a duplicate.
                    if (entryCount > 1)
                    {
                        errors.Add(string.Format(ValidationMessages.FingerprintsDuplicated, position));
                    }
                }
                else
                {
                    // An annotation on an absent position accounts for it, so no missing-finger
                    // message is raised.
                    if (eftsFile.Annotations[position] != null)
                    {
                        continue;
                    }

                    if (position == Enums.FingerPosition.PlainBothThumbs)
                    {
                        //Allow using /1/ and /6/ for init fields when using fp_flat
                        var left = eftsFile.Annotations[Enums.FingerPosition.LeftThumb];
                        var right = eftsFile.Annotations[Enums.FingerPosition.RightThumb];

                        // Both single-thumb annotations together stand in for the combined
                        // plain-thumbs position; either one alone is not enough.
                        if (left != null && right != null)
                        {
                            continue;
                        }
                    }

                    // An absent, unannotated position is an error when slaps are allowed, when the
                    // profile is flat, or when the position is not flat; an absent flat position
                    // under any other profile passes.
                    if (eftsFile.Annotations.SlapsAllowed || flatProfile || position.IsFlat() == false)
                    {
                        errors.Add(string.Format(ValidationMessages.FingerprintMissing, position));
                    }
                }
            }
        }

        private static Enums.FingerPosition[] FilterSlapPositions(Enums.FingerPosition[] fingerPositions)
        {
            // Keeps, in order, only the positions not listed in
            // FingerPositionExtensions.SlapTargets.
            return fingerPositions.Where(x => !Extension.FingerPositionExtensions.SlapTargets.Contains(x)).ToArray();
        }
    }
}
