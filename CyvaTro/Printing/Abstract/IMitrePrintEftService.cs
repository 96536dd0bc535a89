/*
 * Prints EFT output asynchronously; MitrePrint calls it for both the Aloi and Wu options.
 */
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Enums;


namespace CyvaTro.Printing.Abstract;
public interface IMitrePrintEftService
{
    Task ExecuteAsync(PrintingOptions printingOptions, MitrePrintOptions mitrePrintOptions);
}
