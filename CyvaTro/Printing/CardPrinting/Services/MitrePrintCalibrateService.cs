/*
 * Prints a calibration grid of one resource target rendered at many black and white levels, with
 * labels giving the levels. Execute checks that a printer is chosen, builds a canvas sized to the
 * card plus margins, and places 7 columns by 9 rows of 100-unit cells. It lays the canvas out and
 * prints it with the shared Black and White settings neutralised for the duration, restoring them
 * afterwards. Printing failures are logged and shown; a missing printer throws to the caller
 * instead.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Emgu.CV;
using Emgu.CV.Structure;
using CyvaTro.Abstract;
using CyvaTro.ImageProcessing.Services;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Helpers;
using CyvaTro.Printing.Properties;

namespace CyvaTro.Printing.CardPrinting.Services
{
    [Export(typeof(IMitrePrintCalibrateService))]
    public class MitrePrintCalibrateService : IMitrePrintCalibrateService
    {
        private readonly IEventWriter _eventWriter;
        private readonly CardPrintSettings _cardPrintSettings;
        private readonly IPrintService _printService;
        private readonly IMessageBox _messageBox;
        private const float WpfDefaultDpi = 96;

        [ImportingConstructor]
        public MitrePrintCalibrateService(IEventWriter eventWriter, CardPrintSettings cardPrintSettings, IPrintService printService, IMessageBox messageBox)
        {
            _eventWriter = eventWriter;
            _cardPrintSettings = cardPrintSettings;
            _printService = printService;
            _messageBox = messageBox;
        }

        public void Execute(PrintingOptions printingOptions)
        {
            // This check sits outside the try, so the exception reaches the caller instead of the
            // error box.
            if (string.IsNullOrEmpty(printingOptions.Printer))
            {
                throw new ApplicationException("Please choose a printer");
            }

            try
            {
                var canvas = new Canvas
                {
                    Width = (printingOptions.MarginLeft + printingOptions.FrontCardLayout.CardWidth + printingOptions.MarginRight) * WpfDefaultDpi,
                    Height = (printingOptions.MarginTop + printingOptions.FrontCardLayout.CardHeight + printingOptions.MarginBottom) * WpfDefaultDpi,
                    Background = Brushes.White
                };
                // Column headers start at 255 and fall by 10: seven labels at x = 75 to 675 read
                // 255 down to 195, one over each cell column.
                var levels = 255;
                // Put a row of labels at the top
                for (var i = 75.0; i < 700; i += 100)
                {
                    var topLabel = new Label { Content = levels };
                    topLabel.SetValue(Canvas.LeftProperty, i);
                    canvas.Children.Add(topLabel);
                    levels -= 10;
                }
                // Put a column of labels at the left
                var y = 0;
                // Row labels run 0 to 80 in steps of 10, nine of them at y = 75 to 875, matching
                // the black level of each cell row.
                for (double i = 75; i < 900; i += 100)
                {
                    var leftLabel = new Label { Content = y };
                    leftLabel.SetValue(Canvas.TopProperty, i);
                    canvas.Children.Add(leftLabel);
                    y += 10;
                }

                // iterate through images horizontally
                var whiteLevel = 255;
                // Columns set the white level and rows the black level; the cell at x = 250, y =
                // 350 is drawn with white 235 and black 30.
                for (double i = 50; i < 700; i += 100)
                {
                    var blackLevel = 0;
                    for (double j = 50; j < 900; j += 100)
                    {
                        // The target is reloaded and enhanced for every cell, since each cell
                        // needs its own bitmap whose palette is changed in place.
                        using (var unprocessedImage= GetImage())
                        using (var enhanced = BlackWhitePrintService.Enhance(unprocessedImage))
                        using (var colorMappedBitmap = enhanced.AsBitmap())
                        {
                            // YOU CANNOT UPDATE THE SETTINGS IN PRINTING OPTIONS NOW
                            // OR YOU WILL NOT GET THE GAMMA YOU WANT FOR CREATING THE BITMAP
                            // Set the new gamma based on the new white and black levels
                            Bitmaps.GammaAdjustPalette(colorMappedBitmap, _cardPrintSettings.DitheringSettings.Gamma, blackLevel, whiteLevel);

                            // set the bitmap resolution
                            colorMappedBitmap.SetResolution(_cardPrintSettings.DitheringSettings.InputDPI, _cardPrintSettings.DitheringSettings.InputDPI);
                            // InputDPI is read from the settings but never set by this service, so
                            // it carries whatever value they already hold; the cell is drawn at
                            // 100 by 100 units regardless.
                            var bitmapSource = Bitmaps.BitmapToBitmapSource(colorMappedBitmap);

                            // Create images
                            var image = new Image
                            {
                                Source = bitmapSource,
                                Height = 100,
                                Width = 100,
                                Margin = new Thickness(
                                    printingOptions.MarginLeft * WpfDefaultDpi,
                                    printingOptions.MarginTop * WpfDefaultDpi,
                                    printingOptions.MarginRight * WpfDefaultDpi,
                                    printingOptions.MarginBottom * WpfDefaultDpi
                                )
                            }; ;
                            // Left and Top place the cell on the grid; the margins then shift
                            // every cell by the same amount.
                            image.SetValue(Canvas.LeftProperty, i);
                            image.SetValue(Canvas.TopProperty, j);
                            canvas.Children.Add(image);
                        }

                        blackLevel += 10;
                    }

                    whiteLevel -= 10;
                }

                // reset the canvas
                canvas.UpdateLayout();
                canvas.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                canvas.Arrange(new Rect(0, 0, canvas.Width, canvas.Height));

                // Since the image is pre-dithered at hi-res, set the low res levels to nothing - otherwise they will be applied twice and 50 will be almost all white and 200 almost all black
                var previousBlack = _cardPrintSettings.DitheringSettings.Black;
                // The old levels are kept so the finally block can put them back even if printing
                // throws.
                var previousWhite = _cardPrintSettings.DitheringSettings.White;
                _cardPrintSettings.DitheringSettings.Black = 0;
                _cardPrintSettings.DitheringSettings.White = 255;

                try
                {
                    _printService.Print(canvas, printingOptions);
                }
                finally
                {
                    _cardPrintSettings.DitheringSettings.Black = previousBlack;
                    _cardPrintSettings.DitheringSettings.White = previousWhite;
                }
            }
            catch (Exception ex)
            {
                ex = ex.GetBaseException();
                _eventWriter.Write(ex);
                _messageBox.ShowError(ex.Message, "Printing Error");
            }
        }

        /// <summary>
        /// The caller disposes the returned grayscale image; the resource bitmap is disposed after
        /// conversion, and a missing resource throws inside Execute's try.
        /// </summary>
        private Image<Gray, byte> GetImage()
        {
            using (var unprocessedImage = Resources.CalibrationTarget)
            {
                if (unprocessedImage == null)
                {
                    throw new ApplicationException("Resource image for calibration was not found");
                }
                return unprocessedImage.ToImage<Gray, Byte>();
            }
        }
    }
}
