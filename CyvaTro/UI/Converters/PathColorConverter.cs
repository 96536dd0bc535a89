/*
 * Recolors the Path and Polygon shapes that VisualHelpers finds under an element with the brush
 * given as the converter parameter, then returns the element itself so it can still be bound as
 * content. The fill is set directly on the shapes, so it stays after the conversion.
 */
using CyvaTro.UI.Helpers;

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

using Path = System.Windows.Shapes.Path;

namespace CyvaTro.UI.Converters
{
    public sealed class PathColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Without a SolidColorBrush parameter or a UIElement value, nothing changes and the
            // value passes through.
            if (parameter is not SolidColorBrush brush)
            {
                return value;
            }

            if (value is not UIElement element)
            {
                return value;
            }

            var paths = VisualHelpers.FindVisualChildren<Path>(element);

            foreach (var path in paths)
            {
                path.Fill = brush;
            }

            var polygons = VisualHelpers.FindVisualChildren<Polygon>(element);

            foreach (var polygon in polygons)
            {
                polygon.Fill = brush;
            }

            return value;
        }

        /// <summary>
        /// One-way only: nothing is converted back.
        /// </summary>
        public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
