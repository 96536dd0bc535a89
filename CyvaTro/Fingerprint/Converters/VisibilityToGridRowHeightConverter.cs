/*
 * Sizes a grid row from a Visibility. A row that is not collapsed gets a star height read from the
 * converter parameter, and a collapsed row gets a default GridLength.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CyvaTro.Fingerprint.Converters;

[ValueConversion(typeof(Visibility), typeof(GridLength))]
public class VisibilityToGridRowHeightConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // A parameter that fails to parse gives 0, so the row becomes 0*; a null parameter throws
        // at ToString.
        double.TryParse(parameter.ToString(), out double param);
        return (Visibility)value != Visibility.Collapsed
            ? new GridLength(param, GridUnitType.Star)
            : new GridLength();
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        return null;
    }
}
