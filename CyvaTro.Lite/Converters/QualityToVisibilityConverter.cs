/*
 * Shows an element only when the bound value is an NfiqQualityScore. Null or any other type gives
 * Hidden, which keeps the element's layout space instead of collapsing it.
 */
using CyvaTro.Efts.Enums;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CyvaTro.Lite.Converters
{
    public sealed class QualityToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => (value as NfiqQualityScore?).HasValue ? Visibility.Visible : Visibility.Hidden;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;
    }
}
