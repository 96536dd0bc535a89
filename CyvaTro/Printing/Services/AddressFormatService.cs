using System;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using CyvaTro.Printing.Abstract;

namespace CyvaTro.Printing.Services
{
    /// <summary>
    /// Updates text in the fingerprint card drawing to ensure that the state abbreviation. This service is 
    /// necessary because many address parsing libraries are concatenating the zip code onto the end of the 
    /// state abbreviation.
    /// </summary>
    [Export(typeof(IAddressFormatService))]
    public class AddressFormatService : IAddressFormatService
    {
        /// <summary>
        /// Corrects values that the address parsing library attaches the zip code to the end of the state abbreviation:
        /// 
        /// e.g. Lincoln, NB 68508 will be corrected to Lincoln, NE 68508
        /// 
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public string CorrectNebraskaStateAbbreviation(string address)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(address))
            {
                return address;
            }

            // The pattern needs a comma and whitespace before NB and whitespace plus digits after
            // it, so NB elsewhere in the text is left alone. A match that runs past 100 ms throws
            // RegexMatchTimeoutException.
            var nebraskaMatch = new Regex(@"(,\s+)NB(\s+\d+)", RegexOptions.None, TimeSpan.FromMilliseconds(100)).Match(address);
            if (nebraskaMatch.Success)
            {
                // Replaces every match, not only the first, and keeps the captured separator and
                // zip code around NE.
                address = Regex.Replace(address, @"(,\s+)NB(\s+\d+)", "$1NE$2", RegexOptions.None, TimeSpan.FromMilliseconds(100));
            }

            return address;
        }
    }
}
