/*
 * Picks the TextValue that formats a TextField: among all MEF-imported TextValue exports, the one
 * with the lowest Priority that accepts the field wins. The factory is shared, so a single
 * instance holds the imported list.
 */
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;
using System.ComponentModel.Composition;
using System.Linq;

namespace CyvaTro.Printing.CardPrinting.Factory
{
  [PartCreationPolicy(CreationPolicy.Shared)]
  class TextValueFactory : ITextValueFactory
  {
    private readonly TextValue[] _textFeatures;

    [ImportingConstructor]
    public TextValueFactory([ImportMany] TextValue[] textFeatures)
    {
      _textFeatures = textFeatures;
    }

    public TextValue GetTextValue(TextField uiElement, PrintingOptions printingOptions)
    {
      // OrderBy is stable, so equal priorities keep import order; the sort runs on every call, and
      // null comes back when nothing accepts the field.
      var textFeatures = _textFeatures.OrderBy(x => x.Priority);
      foreach (var textFeature in textFeatures)
      {
        if (textFeature.IsFeature(uiElement, printingOptions))
          return textFeature;
      }
      return null;
    }
  }
}
