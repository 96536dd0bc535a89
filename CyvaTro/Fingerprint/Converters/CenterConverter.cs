/*
 * Turns a width and a height into a negative margin of half of each, so an element placed at a
 * point is centred on that point.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CyvaTro.Fingerprint.Converters;

public class CenterConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // If either binding is unresolved the result is UnsetValue; otherwise both values must be
        // doubles. For example, 40 by 20 gives Thickness(-20,-10,0,0).
        if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue)
            return DependencyProperty.UnsetValue;
        double width = (double)values[0];
        double height = (double)values[1];
        return new Thickness(-width / 2, -height / 2, 0, 0);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
