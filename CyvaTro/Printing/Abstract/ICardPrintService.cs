/*
 * Prints an EFTS file as a card or renders it to a bitmap using the current printing options, and
 * reports whether it is a null object.
 */
using System.Drawing;

using CyvaTro.Efts;
using CyvaTro.Printing.Concrete;


namespace CyvaTro.Printing.Abstract;
public interface ICardPrintService
{
    Task                      PrintAsync(EftsFile efts);
    Task<Bitmap>              GenerateAsync(EftsFile efts);

    PrintingOptions PrintingOptions { get; set; }

    bool IsNullObject { get; }
}
