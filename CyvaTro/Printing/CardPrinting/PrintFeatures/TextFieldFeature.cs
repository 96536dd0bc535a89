/*
 * Fills a TextField for printing. It clears its content, background and border, stops there for
 * background-only prints, and otherwise asks the injected factory for a TextValue and shows that
 * value's text.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;
using System.ComponentModel.Composition;
using System.Windows;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures
{
  class TextFieldFeature : PrintFeature
  {
    private readonly ITextValueFactory _textFeatureFactory;

    [ImportingConstructor]
    public TextFieldFeature(ITextValueFactory textFeatureFactory)
    {
      _textFeatureFactory = textFeatureFactory;
    }

    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions)
    {
      return uiElement is TextField;
    }

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
      if (!(uiElement is TextField textFieldElement))
        return;

      // Clearing before the checks means a background-only print, or a field with no matching
      // TextValue, ends up blank, since textValue?. then yields null.
      textFieldElement.Content = null;
      Clear(textFieldElement);

      if (printingOptions.PrintBackgroundOnly)
        return;

      var textValue = _textFeatureFactory.GetTextValue(textFieldElement, printingOptions);
      textFieldElement.Content = textValue?.GetText(textFieldElement, efts);
    }
  }
}
