/*
 * Keeps only chosen sides of a Thickness, so one padding value can be split across elements. The
 * string parameter names which side or axis to keep.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CyvaTro.UI.Converters
{
    public sealed class SelectivePaddingConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not Thickness pad)
            {
                // Non-Thickness input gives a zero thickness.
                return new Thickness();
            }

            // A missing or unrecognised parameter returns the Thickness unchanged; for example,
            // "Horizontal" applied to (4,2,6,8) gives (4,0,6,0).
            return parameter is not string option
                ? value
                : option switch
                {
                    "Left" => new Thickness(pad.Left, 0, 0, 0),
                    "Top" => new Thickness(0, pad.Top, 0, 0),
                    "Right" => new Thickness(0, 0, pad.Right, 0),
                    "Bottom" => new Thickness(0, 0, 0, pad.Bottom),
                    "Horizontal" => new Thickness(pad.Left, 0, pad.Right, 0),
                    "Vertical" => new Thickness(0, pad.Top, 0, pad.Bottom),
                    _ => (object)value,
                };
        }

        public object? ConvertBack(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way: null is returned for ConvertBack.
            return null;
        }
    }
}
