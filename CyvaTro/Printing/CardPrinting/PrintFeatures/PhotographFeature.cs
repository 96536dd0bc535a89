/*
 * Puts the frontal photograph from the EFTS data into a photograph field as an Image. The content
 * is cleared first, so a record without a frontal image leaves the field empty rather than showing
 * an earlier photograph.
 */
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;
using CyvaTro.Extensions;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

internal class PhotographFeature : Abstract.PrintFeature
{
    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement.GetType().Name == nameof(PhotographField);

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        if(uiElement is not PhotographField photographField) return;

        Clear(photographField);

        photographField.Content = null;
        var frontalBitmapImage = efts.Photographs.GetFrontalBitmapImage();

        if(frontalBitmapImage == null) return;

        var image = new Image { Source = frontalBitmapImage };
        photographField.Content = image;
    }
}
