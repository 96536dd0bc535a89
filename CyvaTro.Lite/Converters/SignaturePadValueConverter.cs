using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;

namespace CyvaTro.Lite.Converters
{
    /// <summary>
    /// Joins a signature pad's control (SignatureCaptureControl.Value, a byte array) to a signature view model.
    /// Bindings, in order: the vector bytes (TwoWay), the bitmap (TwoWay), the BMP-format flag (OneWay).
    /// The pad hands over vector data, or BMP file bytes when it works in BMP format: those go to the bitmap.
    /// </summary>
    public sealed class SignaturePadValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Written on each forward conversion and read by ConvertBack. An instance shared by
        /// several multi-bindings would mix their formats.
        /// </summary>
        private bool _isBmpFormat;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing third binding, or any value other than true, means vector format.
            _isBmpFormat = values.Length > 2 && values[2] is true;

            return values[0] as byte[];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            var bytes = value as byte[];

            if (!_isBmpFormat)
            {
                return [bytes, Binding.DoNothing, Binding.DoNothing];
            }

            // BMP bytes go to the bitmap binding only, and the vector bytes are left as they are.
            return [Binding.DoNothing, ToBitmap(bytes), Binding.DoNothing];
        }

        private static System.Drawing.Bitmap ToBitmap(byte[] bytes)
        {
            if (bytes is not { Length: > 0 })
            {
                return null;
            }

            // The Bitmap copy lets the stream and image be disposed. A GDI+ image built from a
            // stream needs that stream kept open.
            using var stream = new MemoryStream(bytes);
            using var image = System.Drawing.Image.FromStream(stream);
            return new System.Drawing.Bitmap(image);
        }
    }
}
