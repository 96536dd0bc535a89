/*
 * Maps an annotation code string to a colour taken from application resources for WPF bindings.
 * "XX" picks the Annotation.Missing brush, "UP" picks the Annotation.Unprintable brush, and any
 * other value, including null, gets a transparent brush.
 */
using CyvaTro.Lite.Helpers;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CyvaTro.Lite.Converters
{
    public sealed class AnnotationToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var annotation = value as string;
            _ = bool.TryParse(parameter as string, out var convertToColour);
            var brush = annotation switch
            {
                "XX" => Application.Current.TryFindResource("Annotation.Missing.Background") as SolidColorBrush,
                "UP" => Application.Current.TryFindResource("Annotation.Unprintable.Background") as SolidColorBrush,
                _ => new SolidColorBrush(Colors.Transparent)
            };

            // When the parameter parses as "true", the brush's RGB is returned with alpha 0. Any
            // other or missing parameter returns the brush colour unchanged.
            return convertToColour
                ? new Color { R = brush.Color.R, G = brush.Color.G, B = brush.Color.B, A = 0x00 }
                : brush.Color;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;
    }
}
