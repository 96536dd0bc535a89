/*
 * Gives today's date on the UTC calendar, which can differ from the local date.
 */
using System;

namespace CyvaTro.Integration.Common.Extensions;

public static class DateOnlyExtensions
{
    public static DateOnly TodayUtc => DateOnly.FromDateTime(DateTime.UtcNow);
}
