/*
 * Shifts an integer angle by 90: Convert subtracts 90 and ConvertBack adds it back, so 30 becomes
 * -60 and then 30 again.
 */
using System;
using System.Windows.Data;

namespace CyvaTro.Fingerprint.Converters;

public sealed class SegmentBoxLabelOffsetConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // A value that is not an int yields 0 in either direction.
        if (value as int? is { } angle)
            return angle - 90;
        return 0;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value as int? is { } angle)
            return angle + 90;
        return 0;
    }
}
