/*
 * Builds a WPF PrintDialog for the named printer, set to monochrome, high quality, borderless
 * output and the requested number of copies. It selects the page resolution that matches the
 * configured output DPI. It then either picks a media size that matches the desired dimensions, or
 * applies the configured default tray and paper size through XpsPrintUtilities.
 */
using System.ComponentModel.Composition;
using System.Printing;
using System.Windows.Controls;
using CyvaTro.Models;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Helpers;

namespace CyvaTro.Printing.Services
{
    [Export(typeof(IPrintDialogService))]
    public class PrintDialogService : IPrintDialogService
    {
        private readonly CardPrintSettings _cardPrintSettings;
        private readonly AdministrationSettings _administrationSettings;

        [ImportingConstructor]
        public PrintDialogService(CardPrintSettings cardPrintSettings, AdministrationSettings administrationSettings)
        {
            _cardPrintSettings = cardPrintSettings;
            _administrationSettings = administrationSettings;
        }

        public PrintDialog IntializePrintDialog(string printer, int? copies, float desiredWidth, float desiredHeight)
        {
            var printDialog = new PrintDialog
            {
                PrintQueue = new PrintQueue(new PrintServer(), printer),
                PrintTicket =
                {
                    CopyCount = copies,
                    OutputColor= OutputColor.Monochrome,
                    OutputQuality = OutputQuality.High,
                    PageBorderless = PageBorderless.Borderless
                }
            };

            var printCapabilities = printDialog.PrintQueue.GetPrintCapabilities();

            // A resolution matches only if X and Y both equal the DPI. With no match, the driver's
            // resolution stays in place. Two matching entries make SingleOrDefault throw.
            var resolution = printCapabilities.PageResolutionCapability.SingleOrDefault(resolution => resolution.X == _cardPrintSettings.DitheringSettings.OutputDPI && resolution.Y == _cardPrintSettings.DitheringSettings.OutputDPI);
            if (resolution != null)
                printDialog.PrintTicket.PageResolution = resolution;

            // The media size is matched unless tray selection is allowed and a default tray is
            // configured.
            if (!_administrationSettings.AllowTraySelect || string.IsNullOrEmpty(_cardPrintSettings.DefaultTray))
            {
                // Search for an output page size that matches the desired dimensions.
                printDialog.PrintTicket.PageMediaSize = printCapabilities.PageMediaSizeCapability
                    .Where(x => x.Width == desiredWidth)
                    .Where(x => x.Height == desiredHeight)
                    .SingleOrDefault();

                return printDialog;
            }
            else
            {
                // The tray and paper size come from the DefaultPrinter setting, not from the
                // printer argument, and the second call works on the ticket returned by the first.
                var printTicket = XpsPrintUtilities.SetPrintTray(printDialog.PrintTicket, _cardPrintSettings.DefaultPrinter, _cardPrintSettings.DefaultTray);
                printTicket = XpsPrintUtilities.SetPaperSize(printTicket, _cardPrintSettings.DefaultPrinter, _cardPrintSettings.DefaultPaperSize);

                // When no ticket comes back, the dialog is shown so the user can pick the settings
                // by hand.
                if (printTicket == null)
                    printDialog.ShowDialog();
                else
                    printDialog.PrintTicket = printTicket;

                return printDialog;
            }
        }
    }
}
