/*
 * Loads markdown content for a binding from a file path given as a string, using
 * FileHelpers.ReadMarkdownFile. Non-string values, and any exception thrown while reading, produce
 * null rather than an error in the binding.
 */
using CyvaTro.Lite.Helpers;
using System;
using System.Globalization;
using System.Windows.Data;

namespace CyvaTro.Lite.Converters
{
    public sealed class PathToContentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not string path)
            {
                return null;
            }

            try { return FileHelpers.ReadMarkdownFile(path); }
            catch { return null; }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;
    }
}
