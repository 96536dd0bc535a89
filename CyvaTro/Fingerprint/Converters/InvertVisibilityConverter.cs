/*
 * One-way converter that swaps Collapsed and Visible for a Visibility target; ConvertBack always
 * throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CyvaTro.Fingerprint.Converters;

public class InvertVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (targetType == typeof(Visibility))
            return (Visibility)value == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;

        throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new Exception("Invalid call - one way only");
    }
}
