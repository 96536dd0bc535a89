/*
 * Picks a traffic-light brush for an int: up to 5 is green, 6 to 10 yellow, 11 to 20 orange, and
 * above 20 red.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CyvaTro.UI.Converters
{
    public sealed class NumberToColorConverter : IValueConverter
    {
        #region static fields

        /// <summary>
        /// Brushes are looked up once in the application resources when the type initializes; a
        /// missing resource or a non-SolidColorBrush leaves the field null, and Convert then builds
        /// a fixed-color brush on every call.
        /// </summary>
        public static readonly SolidColorBrush? _green = Application.Current.TryFindResource("NumberToColor.Green") as SolidColorBrush;
        public static readonly SolidColorBrush? _yellow = Application.Current.TryFindResource("NumberToColor.Yellow") as SolidColorBrush;
        public static readonly SolidColorBrush? _orange = Application.Current.TryFindResource("NumberToColor.Orange") as SolidColorBrush;
        public static readonly SolidColorBrush? _red = Application.Current.TryFindResource("NumberToColor.Red") as SolidColorBrush;

        #endregion static fields

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int; null or any other type throws here.
            int number = (int)value;

            // Arms are tested in order, so each bound acts as an upper limit: 7 fails <= 5 and
            // matches <= 10, giving yellow, and negative numbers land in the green arm.
            return number switch
            {
                <= 5 => (object)(_green ?? new SolidColorBrush(Color.FromRgb(0, 255, 0))),
                <= 10 => _yellow ?? new SolidColorBrush(Color.FromRgb(255, 255, 0)),
                <= 20 => _orange ?? new SolidColorBrush(Color.FromRgb(255, 188, 0)),
                _ => _red ?? new SolidColorBrush(Color.FromRgb(255, 43, 0)),
            };
        }

        public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
