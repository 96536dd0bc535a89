using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.UI.Converters
{
    /// <summary>
    /// Binds the text of an EFTS field (source) to an integer value (target): "12" is 12, empty or non-numeric text is null.
    /// </summary>
    public sealed class IntegerToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            // NumberStyles.Integer allows surrounding spaces and a sign: " -5 " gives -5. Values
            // outside the int range give null.
            return int.TryParse(value as string, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : null;
        }

        public object? ConvertBack(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-int, including null, clears the field.
            return value is int number ? number.ToString(CultureInfo.InvariantCulture) : null;
        }
    }
}
