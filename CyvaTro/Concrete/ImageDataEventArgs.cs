/*
 * Event arguments carrying image bytes together with their width and height as a Size.
 */
using System;
using System.Drawing;

namespace CyvaTro.Concrete;

public class ImageDataEventArgs(byte[] imageData, Size size) : EventArgs
{
    public byte[] ImageData { get; set; } = imageData;

    public Size Size { get; set; } = size;
}
