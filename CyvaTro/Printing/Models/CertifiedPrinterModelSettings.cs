/*
 * Holds one certified printer model: the names it can be matched by, plus the print and dithering
 * settings to use with it.
 */
using CyvaTro.ImageProcessing.Models;

namespace CyvaTro.Printing.Models
{
    public class CertifiedPrinterModelSettings
    {
        public string[] Names { get; set; }

        public PrintSettings PrintSettings { get; set; }

        public DitheringSettings DitheringSettings { get; set; }
    }
}
