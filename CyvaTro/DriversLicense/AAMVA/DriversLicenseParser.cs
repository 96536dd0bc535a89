/*
 * Turns the text read from a licence or ID card barcode into an IdentificationCard. Parse requires
 * the AAMVA header only under Standard validation and takes the two-digit version from it. It then
 * splits the text into a dictionary keyed by three-letter element codes and builds the name,
 * address, birth date, eye color, height and sex from those elements. The helpers are static, and
 * the regexes are compiled once and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using CyvaTro.DriversLicense.Abstract;
using CyvaTro.DriversLicense.AAMVA.Enums;

namespace CyvaTro.DriversLicense.AAMVA
{
    /// <summary>
    /// Parses the PDF417 text of an AAMVA driver's licence or identification card
    /// (data elements of three letters, one per line, after the "DL"/"ID" subfile designator).
    /// </summary>
    [Export(typeof(IDriversLicenseParser))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DriversLicenseParser : IDriversLicenseParser
    {
        /// <summary>
        /// The "iin" group takes the six digits after the marker and "version" takes the next two.
        /// Only the version is read.
        /// </summary>
        private static readonly Regex HeaderRegex = new Regex(@"(?:ANSI |AAMVA)(?<iin>\d{6})(?<version>\d{2})", RegexOptions.Compiled);
        /// <summary>
        /// Matches "DL" or "ID" only when a 'D' and two capital letters follow, which is the start
        /// of the first element. This lets the designator be cut from a line it shares with the
        /// header.
        /// </summary>
        private static readonly Regex SubfileRegex = new Regex(@"(?:DL|ID)(?=D[A-Z]{2})", RegexOptions.Compiled);
        /// <summary>
        /// Takes leading digits plus an optional IN or CM unit and ignores the rest. For example,
        /// "070 IN" gives 70 and IN.
        /// </summary>
        private static readonly Regex HeightRegex = new Regex(@"^(?<value>\d+)\s*(?<unit>IN|CM)?", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public IdentificationCard Parse(string data, Validation validation)
        {
            if (data is null) throw new ArgumentNullException(nameof(data));

            var header = HeaderRegex.Match(data);
            if (validation == Validation.Standard && !header.Success)
                throw new FormatException("The text read is not from an AAMVA card.");

            // Without a header the version is 0, so dates are read month-first unless DCG is CAN.
            var version = header.Success ? int.Parse(header.Groups["version"].Value, CultureInfo.InvariantCulture) : 0;
            var elements = ReadElements(data);

            var card = new IdentificationCard();
            SetName(card, elements);
            card.Address = GetAddress(elements);
            // Version 1 and DCG "CAN" put year-first first. The other order is still tried as
            // well.
            card.DateOfBirth = GetDate(Get(elements, "DBB"), version == 1 || Get(elements, "DCG") == "CAN");
            card.EyeColor = Get(elements, "DAY");
            card.Height = GetHeight(Get(elements, "DAU"));
            card.Sex = GetSex(Get(elements, "DBC"));
            return card;
        }

        private static Dictionary<string, string> ReadElements(string data)
        {
            var elements = new Dictionary<string, string>();
            // Splits at CR, LF and the record separator 0x1E, dropping empty pieces.
            foreach (var rawLine in data.Split(new[] { '\n', '\r', '\x1e' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var line = rawLine;
                // The designator is looked for only until the first element is stored, so a later
                // line starting with "DL" keeps its text.
                if (elements.Count == 0)
                {
                    var subfile = SubfileRegex.Match(line);
                    if (subfile.Success) line = line.Substring(subfile.Index + subfile.Length);
                }
                line = line.Trim();
                // Lines shorter than three characters, or not starting with three capital letters,
                // are skipped. Every other line is keyed by its first three letters.
                if (line.Length < 3 || !Regex.IsMatch(line, "^[A-Z]{3}")) continue;
                var key = line.Substring(0, 3);
                // The first occurrence of a code wins, and later duplicates are ignored.
                if (!elements.ContainsKey(key)) elements[key] = line.Substring(3).Trim();
            }
            return elements;
        }

        private static string Get(Dictionary<string, string> elements, string key)
        {
            // Blank values come back as null, so the ?? fallbacks below treat them as missing.
            return elements.TryGetValue(key, out var value) && value.Length > 0 ? value : null;
        }

        private static void SetName(IdentificationCard card, Dictionary<string, string> elements)
        {
            card.LastName = Get(elements, "DCS") ?? Get(elements, "DAB");
            card.FirstName = Get(elements, "DAC");
            card.MiddleName = Get(elements, "DAD");

            // Version 2 and 3: the given names together in DCT ("FIRST MIDDLE" or "FIRST,MIDDLE").
            var givenNames = Get(elements, "DCT");
            if (card.FirstName is null && givenNames != null)
            {
                // Splits into at most two parts: "JOHN PAUL ALLEN" gives first name JOHN and
                // middle name "PAUL ALLEN". The middle name is set only when DAD was empty.
                var parts = givenNames.Split(new[] { ',', ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                card.FirstName = parts[0];
                card.MiddleName ??= parts.Length > 1 ? parts[1].Trim() : null;
            }

            // Version 1: the whole name in DAA ("LAST,FIRST,MIDDLE").
            var fullName = Get(elements, "DAA");
            if (card.LastName is null && fullName != null)
            {
                // "DOE,JOHN,PAUL,ALLEN" gives last name DOE, first name JOHN and middle name "PAUL
                // ALLEN". The first and middle parts fill only fields that are still null.
                var parts = fullName.Split(',').Select(x => x.Trim()).ToArray();
                card.LastName = parts[0];
                card.FirstName ??= parts.Length > 1 ? parts[1] : null;
                card.MiddleName ??= parts.Length > 2 ? string.Join(" ", parts.Skip(2)) : null;
            }
        }

        private static string GetAddress(Dictionary<string, string> elements)
        {
            var lines = new List<string>();
            foreach (var key in new[] { "DAG", "DAH" })
            {
                var line = Get(elements, key);
                if (line != null) lines.Add(line);
            }

            var postalCode = Get(elements, "DAK");
            // Only a nine-digit code is reformatted: "123450000" becomes "12345" and "123456789"
            // becomes "12345-6789". Any other code passes through unchanged.
            if (postalCode != null && postalCode.Length == 9 && postalCode.All(char.IsDigit))
                postalCode = postalCode.EndsWith("0000") ? postalCode.Substring(0, 5) : $"{postalCode.Substring(0, 5)}-{postalCode.Substring(5)}";

            // Trimming spaces and commas removes the separators of missing parts. With only a city
            // the line is "CITY", and with nothing at all it is empty and not added.
            var cityLine = $"{Get(elements, "DAI")}, {Get(elements, "DAJ")} {postalCode}".Trim(' ', ',');
            if (cityLine.Length > 0) lines.Add(cityLine);
            return string.Join(Environment.NewLine, lines);
        }

        private static DateTime? GetDate(string value, bool yearFirst)
        {
            if (value is null) return null;
            // Either format is accepted. A value that matches neither gives null.
            var formats = yearFirst ? new[] { "yyyyMMdd", "MMddyyyy" } : new[] { "MMddyyyy", "yyyyMMdd" };
            return DateTime.TryParseExact(value, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;
        }

        private static Height GetHeight(string value)
        {
            var height = new Height();
            // A missing or unmatched value leaves TotalInches at 0.
            var match = value is null ? Match.Empty : HeightRegex.Match(value);
            if (!match.Success) return height;

            var number = int.Parse(match.Groups["value"].Value, CultureInfo.InvariantCulture);
            switch (match.Groups["unit"].Value.ToUpperInvariant())
            {
                case "CM":
                    // 175 CM divided by 2.54 is 68.9, which rounds to 69 inches.
                    height.TotalInches = (int)Math.Round(number / 2.54);
                    break;
                case "IN":
                    height.TotalInches = number;
                    break;
                // A number without a unit is always split this way, whatever the version. For
                // example, 509 gives 5 * 12 + 9 = 69.
                default:
                    // Version 1 wrote feet and inches together ("509" is 5 ft 9 in).
                    height.TotalInches = number / 100 * 12 + number % 100;
                    break;
            }
            return height;
        }

        private static Sex GetSex(string value)
        {
            // Accepts 1 or 2 and M or F in either case. Null or any other value gives Undefined.
            switch (value?.ToUpperInvariant())
            {
                case "1":
                case "M":
                    return Sex.Male;
                case "2":
                case "F":
                    return Sex.Female;
                default:
                    return Sex.Undefined;
            }
        }
    }
}
