/*
 * Fills a StepTabletField with a generated 16-level step tablet image. The field is always emptied
 * first and only refilled when Mitre labels are enabled. The bitmap is sized in pixels from the
 * dithering input DPI and shown through an Image sized in 96-per-inch WPF units.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Helpers;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;
using CyvaTro.Printing.Services;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Printing;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures
{
  public class StepTabletFeature : PrintFeature
  {
    const int FBISpecLevels = 16;
    const double MaxHeightInches = 0.125;
    const double MaxWidthInches = 0.8;

    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions)
    {
      return uiElement is StepTabletField;
    }

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
      if (!(uiElement is StepTabletField element))
        return;

      element.Content = null;
      Clear(element);

      // The field was cleared above, so without Mitre labels it prints empty.
      if (!printingOptions.MitreLabels)
        return;

      RenderOptions.SetBitmapScalingMode(element, BitmapScalingMode.HighQuality);

      var stepTabletWidthInches = 0.75;
      var stepTabletHeightInches = 0.1;
      var dpi = CardPrintSettings.DitheringSettings.InputDPI;
      // At 600 DPI: 0.75 × 600 = 450 px wide and 0.1 × 600 = 60 px high; Min caps at 0.8 and 0.125
      // inches, both above the values used here.
      var widthPixels = (int) Math.Ceiling(Math.Min(stepTabletWidthInches, MaxWidthInches) * dpi);
      var heightPixels = (int) Math.Ceiling(Math.Min(stepTabletHeightInches, MaxHeightInches) * dpi);
      var size = new System.Drawing.Size(widthPixels, heightPixels);

      // The using disposes the generated bitmap once it has been converted and placed.
      using (var tablet = StepTabletService.GenerateStepTablet(size, FBISpecLevels))
      {
        tablet.SetResolution(dpi, dpi); // Set the DPI

        // At 96 units per inch the Image is 72 × 9.6; Stretch.None keeps the Image from scaling
        // the bitmap.
        var element2 = new System.Windows.Controls.Image()
        {
          Width = stepTabletWidthInches * 96, // Width in px = widthInches * 96
          Height = stepTabletHeightInches * 96, // Height in px = heightInches * 96
          Source = Bitmaps.BitmapToBitmapSource(tablet),
          Stretch = Stretch.None,
        };
        element.Content = element2;
      }
    }
  }
}
