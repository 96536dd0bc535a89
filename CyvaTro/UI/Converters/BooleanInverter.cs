/*
 * WPF binding converter that negates a bool in both directions, so a flag can drive the opposite
 * property and the flipped value is written back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.UI.Converters
{
    public sealed class BooleanInverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool input, including null, passes through unchanged.
            if (value is not bool bValue)
            {
                return value;
            }

            return !bValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not bool bValue)
            {
                return value;
            }

            return !bValue;
        }
    }
}
