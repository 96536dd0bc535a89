/*
 * Turns a FingerPosition into its display name from the FingerNames strings for WPF bindings. The
 * plain thumb positions reuse the RightThumb and LeftThumb names, so plain and non-plain thumbs
 * read the same, while the plain four-finger positions have their own names. A FingerPosition not
 * listed falls back to its enum ToString, and a value that isn't a FingerPosition, including null,
 * gives an empty string.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Properties;
using CyvaTro.Lite.Helpers;
using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.Lite.Converters
{
    public sealed class FingerPositionDisplayNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => (value is FingerPosition fingerPosition) ? fingerPosition switch
            {
                FingerPosition.RightThumb => FingerNames.RightThumb,
                FingerPosition.RightIndex => FingerNames.RightIndex,
                FingerPosition.RightMiddle => FingerNames.RightMiddle,
                FingerPosition.RightRing => FingerNames.RightRing,
                FingerPosition.RightLittle => FingerNames.RightLittle,
                FingerPosition.LeftThumb => FingerNames.LeftThumb,
                FingerPosition.LeftIndex => FingerNames.LeftIndex,
                FingerPosition.LeftMiddle => FingerNames.LeftMiddle,
                FingerPosition.LeftRing => FingerNames.LeftRing,
                FingerPosition.LeftLittle => FingerNames.LeftLittle,
                FingerPosition.PlainRightThumb => FingerNames.RightThumb,
                FingerPosition.PlainLeftThumb => FingerNames.LeftThumb,
                FingerPosition.PlainLeftFour => FingerNames.PlainLeftFour,
                FingerPosition.PlainRightFour => FingerNames.PlainRightFour,
                _ => value.ToString(),
            } : string.Empty;

        /// <summary>
        /// The conversion is one-way; converting back always yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;
    }
}
