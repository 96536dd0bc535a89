/*
 * Renders the value stored under a Code 128 field's mnemonic as a barcode image and puts it in the
 * field. The barcode counts as background: when the background is not printed the field is hidden
 * instead.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyvaTro.Efts;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;
using Image=System.Windows.Controls.Image;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

internal class Barcode128 : Abstract.PrintFeature
{
    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement.GetType().Name == nameof(Code128Field);

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        if(uiElement is not Code128Field code128Field) return;

        // Without background printing nothing is generated and the field keeps whatever content it
        // already had.
        if(!printingOptions.PrintBackground)
        {
            uiElement.Visibility = Visibility.Hidden;
            return;
        }

        var barcodeValue = GetValue(efts, code128Field.Mnemonic);

        // An empty or missing value also leaves the existing content in place, since this method
        // never clears the field.
        if(string.IsNullOrEmpty(barcodeValue)) return;

        var barcodeImage = GenCode128.Code128Rendering.MakeBarcodeImage(barcodeValue, code128Field.BarWeight, true);

        var memoryStream = new MemoryStream();
        // The GDI+ bitmap is saved as BMP into memory and the stream rewound so
        // ImageSourceConverter decodes it from the start into a WPF image source.
        barcodeImage.Save(memoryStream, ImageFormat.Bmp);
        memoryStream.Position = 0;

        var imageSource = (ImageSource?)new ImageSourceConverter().ConvertFrom(memoryStream);

        var image = new Image { Source = imageSource };
        code128Field.Content = image;
    }
} 
