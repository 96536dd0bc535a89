/*
 * Scales a double bound value by the numeric converter parameter; for example, 200.0 with
 * parameter "0.5" gives 100.0. A non-double value or an unparsable parameter passes the value
 * through unchanged.
 */
using CyvaTro.Lite.Helpers;
using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.Lite.Converters
{
    public sealed class MultiplierConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => (value is double doubleValue && double.TryParse(parameter as string, out var numParam)) ? (doubleValue * numParam) : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;
    }
}
