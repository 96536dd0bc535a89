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
            var quality = value as NfiqQualityScore?;
            _ = bool.TryParse(parameter as string, out var convertToColour);
            var brush = quality switch
            {
                NfiqQualityScore.Could_not_be_determined => Application.Current.TryFindResource("Secondary_400") as SolidColorBrush,
                NfiqQualityScore.Excellent_1_Best => Application.Current.TryFindResource("NfiqExcellentBrush") as SolidColorBrush,
                NfiqQualityScore.Good_2 => Application.Current.TryFindResource("NfiqGoodBrush") as SolidColorBrush,
                NfiqQualityScore.Average_3 => Application.Current.TryFindResource("NfiqAverageBrush") as SolidColorBrush,
                NfiqQualityScore.Fair_4 => Application.Current.TryFindResource("NfiqFairBrush") as SolidColorBrush,
                NfiqQualityScore.Poor_5_Worst => Application.Current.TryFindResource("NfiqPoorBrush") as SolidColorBrush,
                _ => Application.Current.TryFindResource("Secondary_400") as SolidColorBrush,
            };
            return convertToColour
                ? new Color { R = brush.Color.R, G = brush.Color.G, B = brush.Color.B, A = 0x00 }
                : brush.Color;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;
    }
}
