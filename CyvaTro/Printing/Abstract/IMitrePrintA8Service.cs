/*
 * Runs the test-target print job; MitrePrint calls it for the TestTarget option.
 */
using CyvaTro.Printing.Concrete;


namespace CyvaTro.Printing.Abstract;
public interface IMitrePrintA8Service
{
    void Execute(PrintingOptions printingOptions);
}
