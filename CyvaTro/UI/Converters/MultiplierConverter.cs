using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.UI.Converters
{
    public sealed class MultiplierConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only boxed doubles are scaled; ints and other types pass through untouched.
            if (value is not double doubleValue)
            {
                return value;
            }

            // do not change the value if the number parse fails for any reason
            if (!double.TryParse(parameter as string, NumberStyles.Any, CultureInfo.InvariantCulture, out double num))
            {
                return value;
            }

            // The parameter is read with invariant culture, so "0.5" halves the value: 40 becomes
            // 20.
            return doubleValue * num;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // double multipliation does not "round-trip" when it comes to
            // floating point, so nothing is converted back

            return null;
        }
    }
}
