/*
 * Prints one of two embedded EFTS sample files through the card printing service. ExecuteAsync
 * loads the file chosen by MitrePrintOptions, sets the settings-drawing and label options, and
 * awaits the print. Any failure is logged and shown in an error box instead of thrown.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Threading.Tasks;
using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Enums;
using CyvaTro.Printing.Properties;
using Image = Emgu.CV.Image<Emgu.CV.Structure.Gray, byte>;

namespace CyvaTro.Printing.CardPrinting.Services
{
    [Export(typeof(IMitrePrintEftService))]
    public class MitrePrintEftService : IMitrePrintEftService
    {
        private IEventWriter _eventWriter;
        private ICardPrintingFactory _cardPrintingFactory;
        private IVerifyEftsFactory _verifyEftsFactory;
        private IMessageBox _messageBox;

        [ImportingConstructor]
        public MitrePrintEftService(IEventWriter _eventWriter, ICardPrintingFactory _cardPrintingFactory, IVerifyEftsFactory _verifyEftsFactory, IMessageBox _messageBox)
        {
            this._eventWriter = _eventWriter;
            this._cardPrintingFactory = _cardPrintingFactory;
            this._verifyEftsFactory = _verifyEftsFactory;
            this._messageBox = _messageBox;
        }

        public async Task ExecuteAsync(PrintingOptions printingOptions, MitrePrintOptions mitrePrintOptions)
        {
            try
            {
                // The file stays undisposed until the awaited print completes, so PrintAsync is
                // done with it before disposal.
                using (var eft = GetEft(mitrePrintOptions))
                {
                    var cardPrintService = _cardPrintingFactory.Create();
                    // These settings change the caller's PrintingOptions and stay after the call;
                    // unlike the A8 print, Mitre labels are on.
                    printingOptions.DrawSettings = true;
                    printingOptions.DrawSettingsPlacement = DrawSettingsPlacement.BelowImage;
                    printingOptions.MitreLabels = true;
                    cardPrintService.PrintingOptions = printingOptions;
                    await cardPrintService.PrintAsync(eft);
                }
            }
            catch (Exception ex)
            {
                ex = ex.GetBaseException();
                _eventWriter.Write(ex);
                _messageBox.ShowError(ex.Message, "Printing Error");
            }
        }

        private EftsFile GetEft(MitrePrintOptions mitrePrintOptions)
        {
            byte[] unprocessedImage;

            // Wu selects the wu resource; any other value falls back to aloi.
            if (mitrePrintOptions == MitrePrintOptions.Wu)
            {
                unprocessedImage = Resources.wu; 
            }
            else
            {
                unprocessedImage = Resources.aloi;
            }

            // A missing or empty resource throws; ExecuteAsync catches it and shows the message
            // naming the option.
            if (unprocessedImage == null || unprocessedImage.Length == 0)
            {
                throw new ApplicationException($"Resource image for {mitrePrintOptions} target was not found");
            }

            var eft = new EftsFile(unprocessedImage);
            // The parsed file goes through ReadValidation before it is returned, so printing only
            // starts after that step.
            _verifyEftsFactory.ReadValidation(eft);
            return eft;
        }
    }
}
