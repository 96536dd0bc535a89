/*
 * Event arguments carrying a System.Drawing Bitmap, settable after construction.
 */
using System;
using System.Drawing;

namespace CyvaTro.Concrete;

public class BitmapEventArgs(Bitmap bitmap) : EventArgs
{
    public Bitmap Bitmap { get; set; } = bitmap;
}
