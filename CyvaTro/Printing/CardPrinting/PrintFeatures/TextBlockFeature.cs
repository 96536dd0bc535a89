/*
 * Prepares plain TextBlocks for printing: empty, whitespace-only or non-visible blocks are left
 * untouched, and otherwise the horizontal alignment is copied into the text alignment.
 */
using System.Windows;
using System.Windows.Controls;

using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Efts;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures
{
  class TextBlockFeature : PrintFeature
  {
    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions)
    {
      // Matches on the exact type name, so classes derived from TextBlock under other names are
      // not picked up.
      return uiElement.GetType().Name == "TextBlock";
    }

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
      // Relies on IsFeature having matched first; any other element makes this cast throw.
      var element = (TextBlock)uiElement;

      // Return if text is empty or null
      if (string.IsNullOrWhiteSpace(element.Text))
        return;
      if (element.Visibility != Visibility.Visible)
        return;

      // Stretch falls to the default arm and aligns left.
      element.TextAlignment = element.HorizontalAlignment switch
      {
        HorizontalAlignment.Left => TextAlignment.Left,
        HorizontalAlignment.Center => TextAlignment.Center,
        HorizontalAlignment.Right => TextAlignment.Right,
        _ => TextAlignment.Left,
      };
    }
  }
}
