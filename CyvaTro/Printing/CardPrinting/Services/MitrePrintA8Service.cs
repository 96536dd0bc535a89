/*
 * Prints the built-in A8 target image as a calibration print. Execute loads the resource as
 * grayscale and sets the dithering resolutions in the injected CardPrintSettings from the image
 * width. It then enhances the image, places it on a white canvas sized to the card plus margins,
 * lays the canvas out, and hands it with adjusted options to the print service. Any failure is
 * logged and shown in an error box rather than thrown.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Emgu.CV;
using Emgu.CV.Structure;
using CyvaTro.Abstract;
using CyvaTro.ImageProcessing.Services;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Enums;
using CyvaTro.Printing.Helpers;
using CyvaTro.Printing.Properties;

namespace CyvaTro.Printing.CardPrinting.Services
{
    [Export(typeof(IMitrePrintA8Service))]
    public class MitrePrintA8Service : IMitrePrintA8Service
    {
        private IEventWriter _eventWriter;
        private CardPrintSettings _cardPrintSettings;
        private IPrintService _printService;
        private IMessageBox _messageBox;
        /// <summary>
        /// Dividing the pixel width by this gives dots per inch, so it stands for the target's
        /// width in inches.
        /// </summary>
        private const float A8Width = 8;
        private const float A8Height = 5;
        /// <summary>
        /// WPF lays out in units of 1/96 inch, so inch values are multiplied by this to get canvas
        /// units.
        /// </summary>
        private const float WpfDefaultDpi = 96;

        [ImportingConstructor]
        public MitrePrintA8Service(IEventWriter _eventWriter, CardPrintSettings _cardPrintSettings, IPrintService _printService, IMessageBox _messageBox)
        {
            this._eventWriter = _eventWriter;
            this._cardPrintSettings = _cardPrintSettings;
            this._printService = _printService;
            this._messageBox = _messageBox;
        }

        public void Execute(PrintingOptions printingOptions)
        {
            try
            {
                using (var image = GetImage())
                {
                    // inputDPI is the nominal resolution of the image (determines print dimensions)
                    // For A8 target image, this should be the image's actual resolution
                    var dpiX = image.Width / A8Width;
                    // Example: a target 1600 pixels wide gives 1600 / 8 = 200 DPI, so it prints 8
                    // inches wide whatever its pixel count; both DPI values stay in
                    // CardPrintSettings after the call.
                    _cardPrintSettings.DitheringSettings.InputDPI = dpiX;
                    _cardPrintSettings.DitheringSettings.OutputDPI = 1200; // Target resolution for printing

                    using (var enhanced = BlackWhitePrintService.Enhance(image))
                    {
                        // Convert the dithered bitmap into a WPF BitmapSource for display/printing
                        var bitmapSource = Bitmaps.ImageToBitmapSource(enhanced, _cardPrintSettings.DitheringSettings.InputDPI);
                        // Canvas size is the card plus margins in WPF units; with 0.25 margins and
                        // a card 8 wide, width is 8.5 * 96 = 816.
                        var canvas = new Canvas
                        {
                            Width = (printingOptions.MarginLeft + printingOptions.FrontCardLayout.CardWidth + printingOptions.MarginRight) * WpfDefaultDpi,
                            Height = (printingOptions.MarginTop + printingOptions.FrontCardLayout.CardHeight + printingOptions.MarginBottom) * WpfDefaultDpi,
                            Background = Brushes.White
                        };
                        // WPF Image element that displays the bitmapSource
                        var displayImage = new Image
                        {
                            Source = bitmapSource,
                            Width = bitmapSource.Width,
                            Height = bitmapSource.Height,
                            Margin = new Thickness(
                                printingOptions.MarginLeft * WpfDefaultDpi,
                                printingOptions.MarginTop * WpfDefaultDpi,
                                printingOptions.MarginRight * WpfDefaultDpi,
                                printingOptions.MarginBottom * WpfDefaultDpi
                                )
                        };
                        canvas.Children.Add(displayImage);
                        // The canvas is never shown on screen, so layout is forced here; without
                        // Measure and Arrange its children would have no size or position when
                        // printed.
                        canvas.UpdateLayout();
                        canvas.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        canvas.Arrange(new Rect(0, 0, canvas.Width, canvas.Height));

                        // These options change the caller's object and stay set after Execute
                        // returns; Mitre labels are switched off for this print.
                        printingOptions.DrawSettings = true;
                        printingOptions.DrawSettingsPlacement = DrawSettingsPlacement.BelowImage;
                        printingOptions.MitreLabels = false;

                        _printService.Print(canvas, printingOptions);
                    }
                }
            }
            catch (Exception ex)
            {
                // The innermost exception is logged and its message shown; nothing is rethrown, so
                // callers see no failure.
                ex = ex.GetBaseException();
                _eventWriter.Write(ex);
                _messageBox.ShowError(ex.Message, "Printing Error");
            }
        }

        /// <summary>
        /// The caller disposes the returned grayscale image; the resource bitmap is disposed once
        /// converted, and a missing resource throws so Execute reports it.
        /// </summary>
        private Image<Gray, Byte> GetImage()
        {
            using (var unprocessedImage = Resources.a8Target)
            {
                if (unprocessedImage == null)
                {
                    throw new ApplicationException("Resource image for a8 target was not found");
                }
                return unprocessedImage.ToImage<Gray, Byte>();
            }
        }
    }
}
