/*
 * Groups a raw image byte buffer with its pixel size and resolution; the private properties can
 * only be set through the three-argument constructor.
 */
using System.Drawing;

namespace CyvaTro.Fingerprint.Checks.Sequence.SourceAFIS.Models;
internal class FingerImage
{
    private byte[] Data { get; set; }
    private Size Size { get; set; }
    private int Dpi { get; set; }

    public FingerImage()
    {

    }

    public FingerImage(byte[] data, Size size, int dpi)
    {
        Data = data;
        Size = size;
        Dpi = dpi;
    }
}
