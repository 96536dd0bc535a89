// Stand-in for the TimeZoneNames package (TZNames.GetAbbreviationsForTimeZone), which no registry here serves.
// It builds the abbreviations from the time zone's own names: the capitals of each word
// ("Eastern Standard Time" -> "EST"), or "GMT+hh:mm" when the name has no words to take them from.
using System;
using System.Linq;

namespace TimeZoneNames;

public class TimeZoneValues
{
    public string Generic { get; set; }
    public string Standard { get; set; }
    public string Daylight { get; set; }
}

public static class TZNames
{
    public static TimeZoneValues GetAbbreviationsForTimeZone(string timeZoneId, string languageKey)
    {
        var tz = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
        var offset = tz.BaseUtcOffset;
        return new TimeZoneValues
        {
            Generic = Abbreviate(tz.DisplayName, offset),
            Standard = Abbreviate(tz.StandardName, offset),
            Daylight = Abbreviate(tz.DaylightName, offset + TimeSpan.FromHours(1))
        };
    }

    private static string Abbreviate(string name, TimeSpan offset)
    {
        var words = (name ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 1 && words.All(w => char.IsLetter(w[0])))
            return string.Concat(words.Select(w => char.ToUpperInvariant(w[0])));
        return $"GMT{(offset < TimeSpan.Zero ? "-" : "+")}{offset:hh\\:mm}";
    }
}
