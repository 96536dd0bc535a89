/*
 * Runs the calibration print; MitrePrint calls it for the Calibrate option.
 */
using CyvaTro.Printing.Concrete;


namespace CyvaTro.Printing.Abstract;
public interface IMitrePrintCalibrateService
{
    void Execute(PrintingOptions printingOptions);
}
