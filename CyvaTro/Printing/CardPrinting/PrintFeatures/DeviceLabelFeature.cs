/*
 * Writes the make, model and serial number from the EFTS validation data into a device label field
 * when label printing is on. With labels off the field is left empty, because its content is
 * cleared first.
 */
using CyvaTro.Efts;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

public class DeviceLabelFeature : Abstract.PrintFeature
{
    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement is DeviceLabelField;

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        if(uiElement is not DeviceLabelField deviceLabelField) return;

        deviceLabelField.Content = null;

        Clear(deviceLabelField);

        if(printingOptions.MitreLabels)
        {
            var makeModelSerialNo = efts.Validation.GetMakeModelSerialNo();

            // The three parts are joined by single spaces.
            deviceLabelField.Content = $"{makeModelSerialNo.Make} {makeModelSerialNo.Model} {makeModelSerialNo.SerialNo}";
        }
    }
}
