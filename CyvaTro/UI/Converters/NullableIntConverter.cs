using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CyvaTro.UI.Converters
{
    public class NullableIntConverter : IValueConverter
    {
        /// <summary>
        ///     Convert the int? value to the target type
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() ?? string.Empty;
        }

        /// <summary>
        ///     Convert the value back to an int?, if parsing fails, do NOT update the source
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string input also clears the source to null.
            if (value is not string strValue)
            {
                return null;
            }

            // Blank or whitespace text maps to null, so emptying the box clears the source; "12"
            // gives 12.
            return string.IsNullOrWhiteSpace(strValue)
                ? null
                : int.TryParse(strValue, out var intValue) ? intValue : DependencyProperty.UnsetValue;
        }
    }
}
