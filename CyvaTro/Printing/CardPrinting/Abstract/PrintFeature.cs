/*
 * Base class for MEF-discovered print handlers. Each derived feature reports through IsFeature
 * whether it handles a UI element, and Print then adapts that element from EFTS data. The imported
 * CardPrintSettings is shared by all features. Helpers convert WPF sizes at 96 DPI into 72-point
 * units and map WPF brushes and weights to System.Drawing types.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.Concrete;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Drawing.Color;
using RectangleF = System.Drawing.RectangleF;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Printing.CardPrinting.Abstract
{
  [InheritedExport]
  public abstract class PrintFeature
  {
    protected const float DpiPdf = 72;
    protected const float DpiWpf = 96;

    [Import]
    public CardPrintSettings CardPrintSettings { get; set; }
    public abstract bool IsFeature(UIElement uiElement, PrintingOptions printingOptions);
    public abstract void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions);

    public virtual bool IsMitreLabel => false;

    /// <summary>
    /// Reads only the first transaction and first demographics record; the demographics value wins
    /// and the transaction value is used only when that lookup returns null.
    /// </summary>
    protected string GetValue(EftsFile efts, string mnemonic)
    {
      var type01 = new Type01Transaction(efts.Transactions[0]);

      var type02 = new Type02Enrollment(efts.Demographics[0]);

      return type02[mnemonic] ?? type01[mnemonic];
    }

    /// <summary>
    /// 72 / 96 = 0.75, so 96 WPF units become 72 points.
    /// </summary>
    public static float DpiRatio => DpiPdf / DpiWpf;

    protected RectangleF GetPosition(FrameworkElement element)
    {
      var x = Canvas.GetLeft(element) * DpiRatio;
      var y= Canvas.GetTop(element) * DpiRatio;
      // The returned y sits one scaled height above the element's top: Top 100 and height 20 give
      // 75 − 15 = 60.
      y -= (float)(element.ActualHeight * DpiRatio);
      var w = (float)(element.ActualWidth * DpiRatio);
      var h = (float)(element.ActualHeight * DpiRatio);

      return new RectangleF((float)x, (float)y, w, h);
    }

    protected Color GetColor(Brush brush)
    {
      // Any brush that is not a SolidColorBrush, null included, maps to black.
      if (!(brush is SolidColorBrush b))
        return Color.Black;
      var c = b.Color;
      return Color.FromArgb(c.A, c.R, c.G, c.B);
    }

    protected System.Drawing.FontStyle GetFontStyle(System.Windows.FontWeight fontWeight)
    {
      // Weights above 500, such as SemiBold at 600, become Bold; Medium at 500 and Normal at 400
      // stay Regular.
      return fontWeight.ToOpenTypeWeight() > 500
          ? System.Drawing.FontStyle.Bold
          : System.Drawing.FontStyle.Regular;
    }

    protected void Clear(Control control)
    {
      control.Background = null;
      control.BorderBrush = null;
    }
  }
}
