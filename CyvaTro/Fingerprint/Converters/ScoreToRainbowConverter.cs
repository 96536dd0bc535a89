/*
 * Grades an NfiqQualityScore onto a five-step brush scale, from (0,102,0) for Excellent through
 * Good, Average and Fair down to (204,0,0). It works one way only, since ConvertBack returns null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Converters;

public sealed class ScoreToRainbowConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if ((value as NfiqQualityScore?) == null)
            return new SolidColorBrush(Color.FromRgb(0, 204, 204));

        // The default arm catches every score not listed, Poor included, so those scores share the
        // (204,0,0) brush. A null or non-score value gets (0,204,204) instead.
        return (value as NfiqQualityScore?) switch
        {
            NfiqQualityScore.Excellent => new SolidColorBrush(Color.FromRgb(0, 102, 0)),
            NfiqQualityScore.Good => new SolidColorBrush(Color.FromRgb(153, 153, 0)),
            NfiqQualityScore.Average => new SolidColorBrush(Color.FromRgb(255, 153, 0)),
            NfiqQualityScore.Fair => new SolidColorBrush(Color.FromRgb(204, 102, 0)),
            _ => new SolidColorBrush(Color.FromRgb(204, 0, 0))
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        return null;
    }
}
