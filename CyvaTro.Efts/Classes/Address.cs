/*
 * Models a postal address as separate fields and converts between those fields and one free-text
 * address string. FullAddress is the pivot: reading it passes the object to the swappable
 * IAddressFormat (multi-line by default, or the comma-separated single-line formatter), and
 * writing it runs the swappable IAddressParse and copies the parsed fields back. AddressParse
 * chooses a line-based or single-line route by whether the text contains a line break, then fills
 * fields from named regex groups. Groups that take no part in a match yield empty strings, not
 * null, and both formatters skip empty fields.
 */
using System.Text.RegularExpressions;
using CyvaTro.Efts.Abstract;

namespace CyvaTro.Efts.Classes;

public class Address
{
    public IAddressParse AddressParse { get; set; } = new AddressParse();
    public IAddressFormat AddressFormat { get; set; } = new AddressMultiLineFormat();

    public Address()
    {
    }

    /// <summary>
    /// Property initializers run before this body, so the default parser and formatter are already
    /// in place when FullAddress is assigned here.
    /// </summary>
    public Address(string fullAddress)
    {
        FullAddress = fullAddress;
    }

    public string? Line1 { get; set; }
    public string? Line2 { get; set; }
    public string? Line3 { get; set; }
    public string? City { get; set; }
    public string? State { get; set; }
    public string? PostalCode { get; set; }
    public string? Country { get; set; }

    /// <summary>
    /// Full string address to model conversions.
    /// Uses IAddressFormat. Default is AddressMultiLineFormat (multi-line).
    /// </summary>
    public string? FullAddress
    {
        // The result depends on whichever formatter is assigned, so swapping AddressFormat changes
        // ToString as well.
        get => AddressFormat.ToString(this);
        set
        {
            // Parse builds a separate Address and only its seven data fields are copied, so this
            // instance keeps its own parser and formatter; every field is overwritten, including
            // with empty strings.
            Address model = AddressParse.Parse(value);
            Line1 = model.Line1;
            Line2 = model.Line2;
            Line3 = model.Line3;
            City = model.City;
            State = model.State;
            PostalCode = model.PostalCode;
            Country = model.Country;
        }
    }

    public override string ToString()
    {
        return FullAddress;
    }

    /// <summary>
    /// Each non-empty line is trimmed and followed by a line break, so a non-empty result always
    /// ends in one.
    /// </summary>
    public string AddressLines
    {
        get
        {
            System.Text.StringBuilder sb = new();
            if (!string.IsNullOrEmpty(Line1))
                sb.AppendLine(Line1.Trim());
            if (!string.IsNullOrEmpty(Line2))
                sb.AppendLine(Line2.Trim());
            if (!string.IsNullOrEmpty(Line3))
                sb.AppendLine(Line3.Trim());
            return sb.ToString();
        }
    }

    /// <summary>
    /// Builds "City, ST 62701"; the comma is added only when both City and State are present, and a
    /// postal code alone gives " 62701" with a leading space.
    /// </summary>
    public string CityStatePostalCode
    {
        get
        {
            System.Text.StringBuilder sb = new();
            if (!string.IsNullOrEmpty(City))
            {
                sb.AppendFormat(City.Trim());
                if (!string.IsNullOrEmpty(State))
                    sb.Append(", ");
            }

            if (!string.IsNullOrEmpty(State))
                sb.AppendFormat(State.Trim());

            if (!string.IsNullOrEmpty(PostalCode))
                sb.Append($" {PostalCode.Trim()}");
            return sb.ToString();
        }
    }
}

public class AddressMultiLineFormat : IAddressFormat
{
    public string ToString(Address address)
    {
        System.Text.StringBuilder sb = new();
        if (!string.IsNullOrEmpty(address.Line1))
            sb.AppendLine(address.Line1.Trim());
        if (!string.IsNullOrEmpty(address.Line2))
            sb.AppendLine(address.Line2.Trim());
        if (!string.IsNullOrEmpty(address.Line3))
            sb.AppendLine(address.Line3.Trim());
        // City, state and postal code stay on the last line, and Country is appended to that same
        // line after a space, e.g. "1 Main St" + newline + "Springfield, IL 62701 US".
        if (!string.IsNullOrEmpty(address.CityStatePostalCode))
            sb.Append(address.CityStatePostalCode);
        if (!string.IsNullOrEmpty(address.Country))
            sb.Append($" {address.Country}");
        return sb.ToString();
    }
}

public class AddressParse : IAddressParse
{
    /// <summary>
    /// IgnorePatternWhitespace makes the layout spaces and # comments in these patterns inert, and
    /// IgnoreCase lets every [A-Z] class match lowercase letters too. "Springfield, IL 62701" gives
    /// City "Springfield", State "IL" and PostalCode "62701".
    /// </summary>
    private const string _cityStatePostalRegex = @"^
    (?<City>[^,]+)                                                  # City (anything up to a comma)
    \s*,\s*                                                         # Mandatory comma with optional spaces around it
    (?<State>[A-Z]{2,3})                                            # State
    (?:\s+)?                                                        # Optional space before postal code
    (?<PostalCode>(?:[A-Z]\d[A-Z]\s?\d[A-Z]\d)|(?:[A-Z0-9-]+))      # Postal Code US/general or Canadian postal code
    (?:\s+)?                                                        # Optional space before country
    (?<Country>[A-Z]{2,3})?                                         # Optional Country (since not all addresses might include it)
$";

    /// <summary>
    /// Matches text that is only a state plus an optional postal code, so a lone word of two or
    /// three letters such as "abc" matches as a State.
    /// </summary>
    private const string _statePostalRegex = @"^
    (?<State>[A-Z]{2,3})                                            # State
    (?:\s+(?<PostalCode>[A-Z]\d[A-Z]\s?\d[A-Z]\d|[A-Z0-9-]+))?      # Optional postal code (US/general or Canadian)
$";

    /// <summary>
    /// "123 Main St, Apt 4, Springfield, IL 62701" gives Line1 "123 Main St", Line2 "Apt 4", City
    /// "Springfield"; with no second street part the optional Line2 group is dropped during
    /// backtracking and everything before the city comma goes to Line1.
    /// </summary>
    private const string _singleLineCommaRegex = @"^
    (?<Line1>.+?)(?:,\s+(?<Line2>.+?))?,\s*                         # Line1 + Line2 Capture everything up to the first comma, optionally followed by Line2
    (?<City>[\w\s]+?)\s*                                            # City: Capture city names with optional spaces
    ,\s*                                                            # Comma and optional spaces
    (?<State>[A-Z]{2})                                              # State: Exactly 2 uppercase letters
    \s+                                                             # Space
    (?<PostalCode>(?:[A-Z]\d[A-Z]\s?\d[A-Z]\d)|(?:[A-Z0-9-]+))      # Postal Code US/general or Canadian postal code
    \s*                                                             # Optional Space
    (?<Country>[A-Z]{2,3})?                                         # Optional Country (since not all addresses might include it)
$";

    /// <summary>
    /// For text with no comma before the city, e.g. "123 Main St Springfield, IL 62701"; the city
    /// must be a single word, since it can hold no spaces or commas.
    /// </summary>
    private const string _singleLineRegex = @"^
(?<Line1>.+?)\s+
(?<City>[^,\s]+)\s*,\s*
(?<State>[A-Z]{2})\s+
(?<PostalCode>[A-Z0-9-]+)
$";

    /// <summary>
    /// Each pattern aborts with RegexMatchTimeoutException after 200 ms, and that exception escapes
    /// Parse.
    /// </summary>
    private static readonly Regex CityStatePostalRegex = new Regex(_cityStatePostalRegex,
        RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace,
        TimeSpan.FromMilliseconds(200));

    private static readonly Regex StatePostalRegex = new Regex(_statePostalRegex,
        RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace,
        TimeSpan.FromMilliseconds(200));


    private static readonly Regex SingleLineCommaRegex = new Regex(_singleLineCommaRegex,
        RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace,
        TimeSpan.FromMilliseconds(200));

    private static readonly Regex SingleLineRegex = new Regex(_singleLineRegex,
        RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace,
        TimeSpan.FromMilliseconds(200));

    public Address Parse(string? text)
    {
        if (string.IsNullOrEmpty(text))
            return new Address();
        text = text.Replace("`", ""); //messy acii fix...
        // Either \r or \n selects line-based parsing.
        return text.Contains('\r') || text.Contains('\n') ? ParseMultiLineAddress(text) : ParseSingleLineAddress(text);
    }

    private static Address ParseMultiLineAddress(string text)
    {
        // Splitting on \r and \n separately and dropping empty entries keeps a \r\n pair from
        // producing a blank line, though lines of only spaces are kept.
        string[] lines = text.Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        Address address = new();
        if (lines.Length == 0)
            return address;
        // The last line is always read as city/state/postal, so street lines fill only from the
        // lines before it. Four lines fill Line1 to Line3, and with five or more the lines after
        // the third but before the last are dropped.
        if (lines.Length > 1)
            address.Line1 = lines[0].Trim();
        if (lines.Length > 2)
            address.Line2 = lines[1].Trim();
        if (lines.Length > 3)
            address.Line3 = lines[2].Trim();

        // When this fails, City, State, PostalCode and Country stay null and the text of the last
        // line is not kept anywhere.
        Match match = MatchMultiLineAddress(lines[^1].Trim());
        if (match.Success)
        {
            address.City = match.Groups["City"].Value.Trim();
            address.State = match.Groups["State"].Value.Trim();
            address.PostalCode = match.Groups["PostalCode"].Value.Trim();
            address.Country = match.Groups["Country"].Value.Trim();
        }

        return address;
    }

    private static Match MatchMultiLineAddress(string text)
    {
        return CityStatePostalRegex.Match(text);
    }

    private static Address ParseSingleLineAddress(string text)
    {
        Match match = MatchSingleLineAddress(text);
        // Unmatched text is kept whole in Line1. No pattern defines Line3, so it always comes back
        // empty, as do the groups a fallback pattern lacks.
        if (!match.Success)
            return new Address { Line1 = text.Trim() };
        // Extract matched components
        return new Address
        {
            Line1 = match.Groups["Line1"].Value.Trim(),
            Line2 = match.Groups["Line2"].Value.Trim(),
            Line3 = match.Groups["Line3"].Value.Trim(),
            City = match.Groups["City"].Value.Trim(),
            State = match.Groups["State"].Value.Trim(),
            PostalCode = match.Groups["PostalCode"].Value.Trim(),
            Country = match.Groups["Country"].Value.Trim()
        };
    }


    /// <summary>
    /// Patterns go from most to least specific and the first success wins; the last attempt is
    /// returned even when it fails, which the caller checks.
    /// </summary>
    private static Match MatchSingleLineAddress(string text)
    {
        Match match = SingleLineCommaRegex.Match(text);
        if (match.Success)
            return match;

        match = SingleLineRegex.Match(text);
        if (match.Success)
            return match;

        match = StatePostalRegex.Match(text);
        return match.Success ? match : CityStatePostalRegex.Match(text);
    }
}

public class AddressSingleLineFormat : IAddressFormat
{
    /// <summary>
    /// Line2 and Line3 are joined with a space into one comma-separated part, so parsing this
    /// output gives them back together as Line2. An empty Line1 leaves the text starting with ", ".
    /// </summary>
    public string ToString(Address address)
    {
        System.Text.StringBuilder sb = new();
        if (!string.IsNullOrEmpty(address.Line1))
            sb.Append(address.Line1);
        string? line2 = address.Line2;
        if (!string.IsNullOrEmpty(address.Line3))
        {
            if (string.IsNullOrEmpty(line2))
                line2 = address.Line3;
            else line2 += $" {address.Line3}";
        }

        if (!string.IsNullOrEmpty(line2))
            sb.Append($", {line2}");
        if (!string.IsNullOrEmpty(address.City))
            sb.Append($", {address.City}");
        if (!string.IsNullOrEmpty(address.State))
            sb.Append($", {address.State}");
        if (!string.IsNullOrEmpty(address.PostalCode))
            sb.Append($" {address.PostalCode}");
        if (!string.IsNullOrEmpty(address.Country))
            sb.Append($" {address.Country}");
        return sb.ToString();
    }
}
