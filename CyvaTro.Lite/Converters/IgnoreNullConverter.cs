using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.Lite.Converters
{
    /// <summary>
    /// Passes a value through unchanged, but does not write a null back to the source
    /// (a ListBox clears its selection to null when its items are replaced).
    /// </summary>
    public sealed class IgnoreNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value;
        /// <summary>
        /// Binding.DoNothing leaves the source unchanged, so a cleared selection keeps the last
        /// non-null value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value ?? Binding.DoNothing;
    }
}
