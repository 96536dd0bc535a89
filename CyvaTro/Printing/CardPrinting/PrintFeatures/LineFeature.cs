/*
 * Hides any element whose runtime type is named Line when the background is not printed. It never
 * restores visibility.
 */
using System.Windows;
using CyvaTro.Efts;
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

internal class LineFeature : Abstract.PrintFeature
{
    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement.GetType().Name == "Line";

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        if(!printingOptions.PrintBackground) uiElement.Visibility = Visibility.Hidden;
    }
}
