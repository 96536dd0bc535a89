/*
 * Shows or hides a card's background image element depending on whether the print options ask for
 * the background; the element's content is never touched.
 */
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

internal class BackgroundFeature : Abstract.PrintFeature
{
    /// <summary>
    /// Matches by exact runtime type name, so a subclass of BackgroundImage is not picked up.
    /// </summary>
    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement.GetType().Name == nameof(BackgroundImage);

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        uiElement.Visibility = printingOptions.PrintBackground ? Visibility.Visible : Visibility.Hidden;
    }
}
