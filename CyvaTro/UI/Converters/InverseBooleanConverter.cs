/*
 * Negates a bool for both directions of a binding, but only converts forward when the binding
 * target property is itself a bool.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.UI.Converters
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding this converter to a non-bool target property throws instead of converting.
            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be a boolean");
            }

            // Null negates to null through the bool? cast, while a value of another type throws on
            // the cast.
            return !(bool?)value;
        }

        public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack doesn't check the target type and returns null for non-bool input.
            if (value is bool @bool)
            {
                return !@bool;
            }
            else
            {
                return null;
            }
        }
    }
}
