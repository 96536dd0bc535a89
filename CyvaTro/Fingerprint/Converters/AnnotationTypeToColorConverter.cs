/*
 * Maps an AnnotationType binding value to a display brush and works one way only, since
 * ConvertBack returns null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Converters;

public sealed class AnnotationTypeToColorConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Null or any value that is not an AnnotationType gets the fallback brush (0,204,204). An
        // AnnotationType outside the three listed values falls to the last arm and gets (0,0,0).
        if ((value as AnnotationType?) == null)
            return new SolidColorBrush(Color.FromRgb(0, 204, 204));

        return (value as AnnotationType?) switch
        {
            AnnotationType.NotPrintable => new SolidColorBrush(Color.FromRgb(207, 23, 23)),//Red
            AnnotationType.TempNotPrintable => new SolidColorBrush(Color.FromRgb(143, 143, 240)), //Blue
            AnnotationType.Printable => new SolidColorBrush(Color.FromRgb(238, 194, 16)), //Yellow
            _ => new SolidColorBrush(Color.FromRgb(0, 0, 0))
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        return null;
    }
}
