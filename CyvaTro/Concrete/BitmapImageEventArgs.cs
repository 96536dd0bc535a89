/*
 * Event arguments carrying a WPF BitmapImage, settable after construction.
 */
using System;
using System.Windows.Media.Imaging;

namespace CyvaTro.Concrete;

public class BitmapImageEventArgs(BitmapImage bitmapImage) : EventArgs
{
    public BitmapImage BitmapImage { get; set; } = bitmapImage;
}
