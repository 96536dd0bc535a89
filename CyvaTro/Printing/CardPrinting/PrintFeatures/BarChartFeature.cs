/*
 * Fills a bar chart field with a generated chart bitmap when label printing is on, and leaves it
 * empty otherwise. The chart is generated at the dithering input DPI and shown in WPF units at the
 * same physical size.
 */
using System;
using System.Drawing;
using CyvaTro.Efts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;
using CyvaTro.Printing.Helpers;
using CyvaTro.Printing.Services;
using Size=System.Drawing.Size;
using Image=System.Windows.Controls.Image;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

public class BarChartFeature : Abstract.PrintFeature
{
    private const double MaxHeightInches = 0.125;
    private const double MaxWidthInches = 0.8;

    public override bool IsMitreLabel => true;

    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement is BarChartField;

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        if(uiElement is not BarChartField barChartField) return;

        // The field is emptied before the MitreLabels check, so printing with labels off leaves no
        // chart from an earlier print.
        barChartField.Content = null;

        Clear(barChartField);

        if(!printingOptions.MitreLabels) return;

        RenderOptions.SetBitmapScalingMode(barChartField, BitmapScalingMode.HighQuality);

        const double ElementWidthInches = 0.30;
        const double ElementHeightInches = 0.10;

        // Pixel size is inches times InputDPI, capped by the Max constants and rounded up; e.g. at
        // an InputDPI of 300 the chart is 90 by 30 pixels.
        using var barChartBitmap = BarChartService.GenerateBarChart(new()
        {
            Width = (int)Math.Ceiling(Math.Min(ElementWidthInches, MaxWidthInches) * CardPrintSettings.DitheringSettings.InputDPI),
            Height = (int)Math.Ceiling(Math.Min(ElementHeightInches, MaxHeightInches) * CardPrintSettings.DitheringSettings.InputDPI)
        }, CardPrintSettings.DitheringSettings);

        // Stamping InputDPI on the bitmap makes its pixel count describe the element's inch size:
        // 90 pixels at 300 DPI is 0.3 inch.
        barChartBitmap.SetResolution(CardPrintSettings.DitheringSettings.InputDPI, CardPrintSettings.DitheringSettings.InputDPI);

        // WPF units are 1/96 inch, so the image is 28.8 units wide and 9.6 high; with Stretch.None
        // the bitmap is not scaled to fit.
        var image = new Image()
        {
            Width = ElementWidthInches * 96,
            Height = ElementHeightInches * 96,
            Source = barChartBitmap.BitmapToBitmapSource(),
            Stretch = Stretch.None
        };

        barChartField.Content = image;
    }
}
