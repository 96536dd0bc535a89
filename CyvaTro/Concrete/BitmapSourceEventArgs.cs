using System;
using System.Windows.Media.Imaging;

namespace CyvaTro.Concrete;

public class BitmapSourceEventArgs(BitmapSource bitmapSource) : EventArgs
{
    /// <summary>
    /// A handler may replace the source, and the raiser sees the new one afterwards.
    /// </summary>
    public BitmapSource BitmapSource { get; set; } = bitmapSource;
}
