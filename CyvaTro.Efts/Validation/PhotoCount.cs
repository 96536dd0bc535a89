/*
 * Compares the number of photographs in an EftsFile with the minimum and maximum occurrences of
 * the photograph rule and returns the resulting messages; a file with no such rule yields none.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using System.Collections.Generic;

namespace CyvaTro.Efts.Validation
{
    public static class PhotoCount
    {
        public static IEnumerable<string> Validate(EftsFile eftsFile)
        {
            List<string> errors = new List<string>();

            if (!eftsFile.Validation.ContainsKey(RecordType.Photograph))
                return errors;
            var photos = eftsFile.Validation[RecordType.Photograph];
            var photoCount = eftsFile.Photographs.Count;

            if (photoCount < photos.Occurrences.Minimum)
            {
                // Zero photos gets its own message; with a minimum of 2 and one photo, the message
                // quotes the minimum 2 instead.
                if (photoCount == 0)
                {
                    errors.Add(Resources.PhotographMissingErrorMessage);
                }
                else
                {
                    errors.Add(string.Format(Resources.PhotographNotEnoughErrorMessage, photos.Occurrences.Minimum));
                }
            }
            // Checked separately from the minimum; with a maximum of 1, two photos add a message
            // quoting 1.
            if (photoCount > photos.Occurrences.Maximum)
            {
                errors.Add(string.Format(Resources.PhotographTooManyErrorMessage, photos.Occurrences.Maximum));
            }

            return errors;
        }
    }
}
