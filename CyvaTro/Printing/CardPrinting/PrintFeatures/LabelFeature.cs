/*
 * Hides Label elements when the background is not printed. A hidden one is never made visible
 * again here.
 */
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts;
using CyvaTro.Printing.Concrete;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

internal class LabelFeature : Abstract.PrintFeature
{
    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement.GetType().Name == nameof(Label);

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        if(!printingOptions.PrintBackground) uiElement.Visibility = Visibility.Hidden;
    }
}
