/*
 * Maps an NFIQ quality score to a colour from application resources, one named brush per score
 * from Excellent to Poor. Unknown and any unlisted score share the Secondary_400 brush.
 */
using CyvaTro.Efts.Enums;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CyvaTro.Lite.Converters
{
    public sealed class QualityToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The "as NfiqQualityScore?" cast yields null for anything that isn't a boxed
            // NfiqQualityScore. That null falls through to the default arm, so a missing score
            // gets the same Secondary_400 colour as Unknown.
            var quality = value as NfiqQualityScore?;
            _ = bool.TryParse(parameter as string, out var convertToColour);
            var brush = quality switch
            {
                NfiqQualityScore.Unknown => Application.Current.TryFindResource("Secondary_400") as SolidColorBrush,
                NfiqQualityScore.Excellent => Application.Current.TryFindResource("NfiqExcellentBrush") as SolidColorBrush,
                NfiqQualityScore.Good => Application.Current.TryFindResource("NfiqGoodBrush") as SolidColorBrush,
                NfiqQualityScore.Average => Application.Current.TryFindResource("NfiqAverageBrush") as SolidColorBrush,
                NfiqQualityScore.Fair => Application.Current.TryFindResource("NfiqFairBrush") as SolidColorBrush,
                NfiqQualityScore.Poor => Application.Current.TryFindResource("NfiqPoorBrush") as SolidColorBrush,
                _ => Application.Current.TryFindResource("Secondary_400") as SolidColorBrush,
            };
            // A parameter parsing as "true" returns the brush's RGB with alpha 0. A false, missing
            // or unparsable parameter returns the brush colour unchanged.
            return convertToColour
                ? new Color { R = brush.Color.R, G = brush.Color.G, B = brush.Color.B, A = 0x00 }
                : brush.Color;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;
    }
}
