/*
 * Declares the contracts the card printer works through: a print service that renders a canvas or
 * bitmap, a factory that picks the TextValue for a TextField, and a fingerprint service that
 * builds finger images and annotation text from an EFTS file.
 */
using System.Drawing;
using System.Printing;

using CyvaTro.Printing.Concrete;
using System.Windows.Controls;
using CyvaTro.Printing.Controls;
using System.Windows.Media.Imaging;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts;

namespace CyvaTro.Printing.CardPrinting.Abstract
{
  public interface IPrintService
  {
    void Print(Canvas canvas, PrintingOptions printingOptions);
    PrintQueue Print(BitmapSource bitmap, PrintingOptions printingOptions, string jobName = null);
    BitmapSource GetDitheredCanvas(Canvas canvas, PrintingOptions printingOptions);
  }

  /// <summary>
  /// InheritedExport makes every implementing class a MEF export of this interface, so
  /// TextValueFactory is found without an attribute of its own.
  /// </summary>
  [System.ComponentModel.Composition.InheritedExport]
  public interface ITextValueFactory
  {
    TextValue GetTextValue(TextField uiElement, PrintingOptions printingOptions);
  }
  public interface IFingerprintService
  {
    BitmapSource GetFingerprintImage(EftsFile eftsFile, CardPrintSettings cardPrintSettings, PrintingOptions printingOptions, FingerPosition fingerPosition, Size targetSize, bool getFromSlaps);
    string GetAnnotationDescription(EftsFile eftsFile, FingerPosition fingerPosition);
  }
}
