using System;
using System.Globalization;
using TimeZoneNames;
using TimeZoneConverter;

namespace CyvaTro.Integration.Common.Helpers;

/// <summary>
/// Helper methods for DateTimeOffset formatting with timezone support.
/// </summary>
public static class DateTimeOffsetFormatter
{
    /// <summary>
    /// Formats a DateTimeOffset with the time zone abbreviation.
    /// Example output: "Wednesday, August 21, 2024 10:01 AM GMT+08:00"
    /// </summary>
    public static string FormatWithTimeZone(DateTimeOffset dateTimeOffset, string timeZone)
    {
        var timezoneString = GetTimezoneAbbreviation(dateTimeOffset, timeZone);

        return $"{dateTimeOffset:dddd, MMMM dd, yyyy hh:mm tt} {timezoneString}";
    }
        
    /// <summary>
    /// Formats a DateTimeOffset with the time zone abbreviation.
    /// Example output: "Aug, 23 2025 04:01 PM GMT+08:00"
    /// </summary>
    public static string FormatCompactWithTimeZone(DateTimeOffset dateTimeOffset, string timeZone)
    {
        var timezoneString = GetTimezoneAbbreviation(dateTimeOffset, timeZone);
        return $"{dateTimeOffset:MMM, dd yyyy hh:mm tt} {timezoneString}";
    }
        
    /// <summary>
    /// Returns the zone abbreviation only when the zone is known and its offset at that instant
    /// equals the value's own offset. Otherwise it returns the numeric offset, such as "+08:00".
    /// </summary>
    public static string GetTimezoneAbbreviation(DateTimeOffset dateTimeOffset, string timeZone)
    {
        if (string.IsNullOrEmpty(timeZone))
        {
            return dateTimeOffset.ToString("zzz");
        }

        try
        {
            var tzInfo = TZConvert.GetTimeZoneInfo(timeZone);
                
            // A value whose offset disagrees with the zone would be mislabelled by an
            // abbreviation, so the numeric offset is used instead.
            if (tzInfo.GetUtcOffset(dateTimeOffset) != dateTimeOffset.Offset)
            {
                return dateTimeOffset.ToString("zzz");
            }
                
            var tzValues = TZNames.GetAbbreviationsForTimeZone(tzInfo.Id, CultureInfo.CurrentCulture.Name);

            // Chosen per instant, so one zone yields different abbreviations across the year.
            return tzInfo.IsDaylightSavingTime(dateTimeOffset)
                ? tzValues.Daylight
                : tzValues.Standard;
        }
        catch (TimeZoneNotFoundException)
        { }

        // Reached only for an unrecognised zone id; any other exception propagates.
        return dateTimeOffset.ToString("zzz");
    }
}
