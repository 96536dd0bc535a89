/*
 * Converts between date strings in a fixed format and DateTime for WPF bindings, using the
 * invariant culture for both parsing and formatting so the result doesn't depend on the user's
 * locale.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CyvaTro.UI.Converters
{
    [ValueConversion(typeof(string), typeof(DateTime?))]
    public class DateConverter : IValueConverter
    {
        private readonly string _dateFormat;
        private const string _defaultFormat = "yyyyMMdd";

        public DateConverter(string dateFormat)
        {
            // A null format falls back to yyyyMMdd, eight digits in year-month-day order.
            _dateFormat = dateFormat ?? _defaultFormat;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (DateTime.TryParseExact(value as string, _dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return result;
            }
            // Unparseable or non-string input returns UnsetValue, so the binding uses its fallback
            // value rather than a default date.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than a DateTime, including null, writes null back to the source.
            return value is not DateTime date ? null : date.ToString(_dateFormat, CultureInfo.InvariantCulture);
        }
    }
}
