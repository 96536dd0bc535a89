/*
 * Fills a printer label field with the printer name, the program name and the current local time
 * when label printing is on. Otherwise it stays empty, because its content is cleared first.
 */
using CyvaTro.Efts;
using System;
using System.Windows;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

public class PrinterLabelFeature : Abstract.PrintFeature
{
    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement is PrinterLabelField;

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        if(uiElement is not PrinterLabelField printerLabelField) return;

        printerLabelField.Content = null;

        Clear(printerLabelField);

        // The time uses a two-digit year and a 24-hour clock.
        if(printingOptions.MitreLabels) printerLabelField.Content = $"{printingOptions.Printer} using CyvaTro {DateTime.Now:MM/dd/yy HH:mm:ss}";
    }
}
