/*
 * Date and time helpers for fixed-format strings, start and end of day or month, day-by-day
 * ranges, conversions to DateTimeOffset, replacing the time of day, and age checks against today.
 * Start and end values keep the input's Kind or Offset, but the members marked Obsolete also
 * convert their result to UTC, which their replacements don't.
 */
#nullable enable
using System;
using System.Collections.Generic;

namespace CyvaTro.Integration.Common.Extensions;

public static class DateExtensions
{
    public static string ToEfts(this DateTime dateTime) => dateTime.ToString("yyyyMMdd");

    public static string ToMonthDayYear(this DateTime dateTime) => dateTime.ToString("MM/dd/yyyy");

    /// <summary>
    /// The sortable "s" pattern, yyyy-MM-ddTHH:mm:ss, has no fraction and no offset.
    /// </summary>
    public static string ToShorterDate(this DateTime date) => $"{date:s}";

    /// <summary>
    /// This ends at 23:59:59 with zero milliseconds, while the DateTimeOffset overload below
    /// reaches the last tick, 23:59:59.9999999.
    /// </summary>
    public static DateTime ToEndOfDay(this DateTime date) => new DateTime(date.Year, date.Month, date.Day, 23, 59, 59, date.Kind);
    public static DateTimeOffset ToEndOfDay(this DateTimeOffset date) => new DateTimeOffset(date.Year, date.Month, date.Day, 0,0,0, date.Offset).AddDays(1).AddTicks(-1);

    [Obsolete("Use ToEndOfDay instead.")]
    public static DateTime ToEndOfDayUTC(this DateTime date) => new DateTime(date.Year, date.Month, date.Day, 23, 59, 59, date.Kind).ToUniversalTime();

    [Obsolete("Use ToEndOfMonth instead.")]
    public static DateTime ToEndOfMonthDate(this DateTime date) => new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month), 23, 59, 59, date.Kind).ToUniversalTime();

    public static DateTimeOffset ToStartOfDay(this DateTimeOffset date) => new DateTimeOffset(date.Year, date.Month, date.Day, 0, 0, 0, date.Offset);

    public static DateTime ToStartOfDay(this DateTime date) => new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, date.Kind);

    public static DateTime ToStartOfMonth(this DateTime date) => new DateTime(date.Year, date.Month, 1, 0, 0, 0, date.Kind);

    public static DateTime ToEndOfMonth(this DateTime date) => new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month), 23, 59, 59, date.Kind);

    [Obsolete("Use ToStartOfDay instead.")]
    public static DateTime ToStartOfDayUTC(this DateTime date) => new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, date.Kind).ToUniversalTime();

    [Obsolete("Use ToStartOfDay instead.")]
    public static DateTime ToYesterday(this DateTime date) => date.AddDays(-1).ToStartOfDay().ToUniversalTime();

    // Loop between two dates by dates
    public static IEnumerable<DateTime> GetDateRange(this DateTime startDate, DateTime endDate)
    {
        // Only the date parts are compared, so the end day is included and every yielded value
        // keeps startDate's time of day. A start after the end yields nothing, and values are
        // produced lazily.
        while (startDate.Date <= endDate.Date)
        {
            yield return startDate;

            startDate = startDate.AddDays(1);
        }
    }

    // Loop between two dates by dates
    public static IEnumerable<DateTimeOffset> GetDateRange(this DateTimeOffset startDate, DateTimeOffset endDate)
    {
        while (startDate.Date <= endDate.Date)
        {
            yield return startDate;

            startDate = startDate.AddDays(1);
        }
    }

    /// <summary>
    /// DateTimeOffset's constructor throws if dateTime is Utc and the offset isn't zero, or if it
    /// is Local and the offset differs from the local one.
    /// </summary>
    public static DateTimeOffset ToDateTimeOffset(this DateTime dateTime, TimeSpan timeSpan) => new DateTimeOffset(dateTime, timeSpan);

    public static DateTimeOffset? ToDateTimeOffset(this DateTime? dateTime, TimeSpan timeSpan) => dateTime == null ? null : new DateTimeOffset(dateTime.Value, timeSpan);

    /// <summary>
    /// Time: 12:00:00 AM
    /// </summary>
    public static DateTimeOffset SetTime(this DateTimeOffset date, string time) =>
        date == DateTimeOffset.MinValue ? Convert.ToDateTime(time)
            : new DateTimeOffset(DateTime.SpecifyKind(Convert.ToDateTime($"{date.Date:yyyy-MM-dd} {time}"), DateTimeKind.Unspecified), date.Offset);

    /// <summary>
    /// This is measured against the UTC date: with days 7, the result is true only when date's day
    /// falls eight or more days before today in UTC.
    /// </summary>
    public static bool IsOlderThan(this DateTime date, int days) => date.Date < DateTime.UtcNow.Date.AddDays(-days);
    
    /// <summary>
    /// A method that checks if the date is within a certain number of days of today. (Calendar Days)
    /// </summary>
    public static bool IsWithinDays(this DateTime dateTime, int days)
    {
        // This uses the local date, unlike IsOlderThan. With days 3, today and the next three days
        // count, while yesterday and the fourth day ahead don't.
        var dateInDays = (dateTime.Date - DateTime.Today).TotalDays;
        return dateInDays >= 0 && dateInDays <= days;
    }

    /// <summary>
    /// DayNumber counts whole days, so the span is a whole number of days and is negative when
    /// originalDate is earlier.
    /// </summary>
    public static TimeSpan Subtract(this DateOnly originalDate, DateOnly subtractedDate) => TimeSpan.FromDays(originalDate.DayNumber - subtractedDate.DayNumber);
}
