/*
 * Maps a flag stored as text to a bool for binding: "Y" or "1" reads as true, and any other string
 * or non-string reads as false.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.UI.Converters
{
    public sealed class BooleanToYesConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is not string text ? false : text == "Y" || text == "1";
        }

        public object? ConvertBack(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            // Going back, false yields null rather than a "no" string, so only true is written as
            // "Y".
            return !System.Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? null : "Y";
        }
    }
}
