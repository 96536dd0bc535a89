/*
 * Upper-cases a bound value's text using the binding culture's casing rules, and null stays null.
 * Converting back returns the text as given, without restoring the original case.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.Lite.Converters
{
    public sealed class UpperCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value == null ? null : culture.TextInfo.ToUpper(value.ToString());
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value.ToString();
    }
}
