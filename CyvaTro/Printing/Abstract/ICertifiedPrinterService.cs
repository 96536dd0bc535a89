/*
 * Checks a printer name against the certified models and returns that printer's settings, or null
 * when it has none.
 */
using CyvaTro.Printing.Models;


namespace CyvaTro.Printing.Abstract;
public interface ICertifiedPrinterService
{
    bool                            IsCertified(string printerName);
    CertifiedPrinterModelSettings?  GetCertifiedPrinter(string printerName);
}
