/*
 * Turns a percentage into degrees for arc or rotation bindings, adding an optional offset in
 * degrees that is parsed from the converter parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.UI.Converters
{
    public sealed class PercentageToAngleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not double doubleValue)
            {
                // Non-double input yields an angle of 0.
                return 0d;
            }

            if (!double.TryParse(parameter as string, NumberStyles.Any, CultureInfo.InvariantCulture, out double offset))
            {
                offset = 0d;
            }

            if (parameter is null)
            {
                offset = 0d;
            }

            // For example, 25 with the parameter "-90" gives 360 * 25 / 100 = 90, and adding -90
            // gives 0.
            return ((360 * doubleValue) / 100) + offset;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // DoNothing leaves the source untouched.
            return Binding.DoNothing;
        }
    }
}
