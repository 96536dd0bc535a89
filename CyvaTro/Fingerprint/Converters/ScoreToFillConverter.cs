/*
 * Produces a translucent fill, with alpha 50 out of 255, only for a Poor NfiqQualityScore. Every
 * other score, null, or any other value yields null, so no fill is painted.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Converters;

public sealed class ScoreToFillConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        return (value as NfiqQualityScore?) switch
        {
            NfiqQualityScore.Poor => new SolidColorBrush(Color.FromArgb(50, 204, 0, 0)),
            _ => null
        };
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo? culture)
    {
        return null;
    }
}
