/*
 * Decides whether a printer is a certified model and returns that model's settings from a fixed
 * table. It first asks WMI for the printer's driver name, with the port appended, and matches
 * that. If this finds nothing, it matches the printer's own name.
 */
using System.ComponentModel.Composition;
using System.Management;
using CyvaTro.ImageProcessing.Models;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Models;

namespace CyvaTro.Printing.Services
{
    [Export(typeof(ICertifiedPrinterService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class CertifiedPrinterService : ICertifiedPrinterService
    {
        /// <summary>
        /// Entries may list plain model names or "driver:port" strings in the form GetDriverName
        /// produces. The MS820 driver name appears in two entries, and lookups take the first. No
        /// entry sets PrintSettings.
        /// </summary>
        private readonly CertifiedPrinterModelSettings[] _certifiedPrinters = new CertifiedPrinterModelSettings[]
                {
                    new CertifiedPrinterModelSettings
                    {
                        Names=new string[]{"Lexmark B2500 Series XL", "Lexmark B2546dw"},
                        DitheringSettings=new DitheringSettings{Black=125,White=195},
                    },
                    new CertifiedPrinterModelSettings
                    {
                        Names=new string[]{"Lexmark MS820 Series XL", "Lexmark MS821dn"},
                        DitheringSettings=new DitheringSettings{Black=65,White=209},
                    },
                    new CertifiedPrinterModelSettings
                    {
                        Names=new string[]{"Lexmark MS530 Series XL", "Lexmark MS531dw", "Lexmark MS530 Series XL:ET788C777535B9"},
                        DitheringSettings=new DitheringSettings{Black=120,White=212},
                    },
                    new CertifiedPrinterModelSettings
                    {
                        Names=new string[]{"Lexmark MS820 Series XL", "Lexmark MS823dn", "Lexmark MS820 Series XL:ET788C774548D7"},
                        DitheringSettings=new DitheringSettings{Black=90,White=214},
                    },
                };

        private const string QueryString = "SELECT DriverName, PortName FROM Win32_Printer WHERE Name='{0}'";

        public CertifiedPrinterModelSettings GetCertifiedPrinter(string printerName)
        {
            var driverName = GetDriverName(printerName);
            if (driverName != null)
            {
                // Only a driver match here returns early; otherwise the lookup falls through to a
                // match on the printer name.
                var printer = _certifiedPrinters.FirstOrDefault(x => x.Names.Any(y => y == driverName));
                if (printer != null)
                    return printer;
            }

            return _certifiedPrinters.FirstOrDefault(x => x.Names.Any(y => y == printerName));
        }

        public bool IsCertified(string printerName)
        {
            var driverName = GetDriverName(printerName);
            // Uses the same two-step order as GetCertifiedPrinter, so both methods agree on which
            // printers count as certified.
            if (driverName != null && _certifiedPrinters.Any(x => x.Names.Any(y => y == driverName)))
                return true;

            return _certifiedPrinters.Any(x => x.Names.Any(y => y == printerName));
        }

        public static string GetDriverName(string printerName)
        {
            if (string.IsNullOrWhiteSpace(printerName))
                return null;

            // Escapes the name for the quoted WQL literal, doing backslashes first so the
            // backslashes added before quotes are not doubled. For example, O'Neil becomes
            // O\'Neil.
            var escapedPrinterName = printerName.Replace("\\", "\\\\").Replace("'", "\\'");

            using var searcher = new ManagementObjectSearcher(string.Format(QueryString, escapedPrinterName));
            var results = searcher.Get().Cast<ManagementObject>();

            // Only the first result is used, since every branch returns. A blank driver name
            // yields null, a blank port yields the driver name alone, and otherwise the result is
            // "driver:port".
            foreach (var printer in results)
            {
                var driverName = printer["DriverName"]?.ToString();
                if (string.IsNullOrWhiteSpace(driverName))
                    return null;

                string portName = printer["PortName"]?.ToString();
                if (string.IsNullOrWhiteSpace(portName))
                    return driverName;

                return driverName += ":" + portName;
            }

            return null;
        }
    }
}
