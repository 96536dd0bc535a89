/*
 * Pairs an image's dimensions with a raw byte buffer; neither is checked against the other.
 */
using System.Drawing;

namespace CyvaTro.Efts.Classes
{
    public class ImageInfo
    {
        public Size Size { get; set; }
        public byte[] Data { get; set; }
    }
}
