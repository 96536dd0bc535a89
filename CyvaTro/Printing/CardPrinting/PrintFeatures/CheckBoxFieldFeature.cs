/*
 * Puts an ✘ in a check box field when the EFTS value at the field's mnemonic and column matches
 * its configured value, and always in a test print; otherwise the field is left empty.
 */
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

internal class CheckBoxFieldFeature : Abstract.PrintFeature
{
    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement.GetType().Name == nameof(CheckBoxField);

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        if(uiElement is not CheckBoxField checkBoxField) return;

        Clear(checkBoxField);

        var mnemonicValue = efts[checkBoxField.Mnemonic, 0, checkBoxField.Column];
        var checkMark = string.Empty;

        // A Value containing '|' lists alternatives, and any one equal to the EFTS value marks the
        // box; e.g. Value "M|F" with EFTS value "F" is checked.
        if(checkBoxField.Value?.Contains("|") == true)
        {
            var values = checkBoxField.Value.Split('|');

            foreach(var s in values)
            {
                if(s == mnemonicValue) checkMark = "✘";
            }
        }

        // The whole Value is also compared, so a Value without '|' still works.
        if(mnemonicValue == checkBoxField.Value) checkMark = "✘";

        if(printingOptions.PrintTest) checkMark = "✘";

        checkBoxField.Content = checkMark;
    }
}
