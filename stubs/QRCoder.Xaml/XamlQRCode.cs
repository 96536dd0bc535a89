// Stand-in for the QRCoder.Xaml renderer (not served): draws the module matrix of QRCoder's
// QRCodeData as a WPF DrawingImage, one square per dark module.
using System;
using System.Windows;
using System.Windows.Media;

namespace QRCoder.Xaml;

public class XamlQRCode : IDisposable
{
    private QRCodeData _data;

    public XamlQRCode(QRCodeData data)
    {
        _data = data;
    }

    public DrawingImage GetGraphic(int pixelsPerModule)
    {
        var matrix = _data.ModuleMatrix;
        var size = matrix.Count * pixelsPerModule;
        var dark = new GeometryGroup { FillRule = FillRule.Nonzero };
        for (var y = 0; y < matrix.Count; y++)
        {
            for (var x = 0; x < matrix[y].Count; x++)
            {
                if (matrix[y][x])
                {
                    dark.Children.Add(new RectangleGeometry(new Rect(x * pixelsPerModule, y * pixelsPerModule, pixelsPerModule, pixelsPerModule)));
                }
            }
        }
        var drawing = new DrawingGroup();
        drawing.Children.Add(new GeometryDrawing(Brushes.White, null, new RectangleGeometry(new Rect(0, 0, size, size))));
        drawing.Children.Add(new GeometryDrawing(Brushes.Black, null, dark));
        return new DrawingImage(drawing);
    }

    public void Dispose()
    {
        _data = null;
    }
}
