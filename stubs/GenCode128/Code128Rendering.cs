// Stand-in for GenCode128 (the Code 128 barcode drawing library, not served by a registry): the bar pattern comes from
// ZXing.Net's Code 128 writer and is drawn into a System.Drawing image, BarWeight pixels per module.
using System.Drawing;

using ZXing.OneD;

namespace GenCode128;

public static class Code128Rendering
{
    private const int QuietZoneModules = 10;
    private const int HeightModules = 50;

    public static Image MakeBarcodeImage(string InputData, int BarWeight, bool AddQuietZone)
    {
        bool[] modules = new Code128Writer().encode(InputData);
        int quietZone = AddQuietZone ? QuietZoneModules : 0;
        int width = (modules.Length + 2 * quietZone) * BarWeight;
        int height = HeightModules * BarWeight;

        var bitmap = new Bitmap(width, height);
        using Graphics graphics = Graphics.FromImage(bitmap);
        graphics.Clear(Color.White);

        for (int i = 0; i < modules.Length; i++)
        {
            if (modules[i])
                graphics.FillRectangle(Brushes.Black, (quietZone + i) * BarWeight, 0, BarWeight, height);
        }

        return bitmap;
    }
}
