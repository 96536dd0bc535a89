/*
 * Turns a laid-out card canvas into a print job. Print(Canvas) rasterises the canvas at the
 * dithering input DPI and converts it to grey. It then dithers either the whole image or only the
 * fingerprint section, which is pasted back into a resized copy. The result goes to
 * Print(BitmapSource), which either saves a PNG or draws the bitmap and an optional settings
 * caption into a visual sent through a print dialog. Both paths read and change the shared
 * CardPrintSettings.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Emgu.CV;
using Emgu.CV.Structure;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Validation;
using CyvaTro.ImageProcessing.Services;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.CardPrinting.Extensions;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Enums;
using CyvaTro.Printing.Helpers;
using CyvaTro.Printing.Services;
using Point=System.Windows.Point;
using Size=System.Drawing.Size;
using Brushes=System.Windows.Media.Brushes;

namespace CyvaTro.Printing.CardPrinting.Services;

[Export(typeof(IPrintService))]
public class PrintService : IPrintService
{
    /// <summary>
    /// Shared settings object: Print temporarily changes Black and White on it, and
    /// Print(BitmapSource) may set HighFrequencyStrength, which stays set after the call.
    /// </summary>
    private readonly CardPrintSettings _cardPrintSettings;
    private readonly IPrintDialogService _printDialogService;

    // WPF's default DPI.
    private const float WpfDefaultDpi = 96f;

    [ImportingConstructor]
    public PrintService(CardPrintSettings cardPrintSettings, IPrintDialogService printDialogService)
    {
        _cardPrintSettings = cardPrintSettings;
        _printDialogService = printDialogService;
    }

    public void Print(Canvas canvas, PrintingOptions printingOptions)
    {
        // The current thresholds are saved so the finally block restores them even if rendering or
        // printing throws.
        var previousBlack = _cardPrintSettings.DitheringSettings.Black;
        var previousWhite = _cardPrintSettings.DitheringSettings.White;

        if(printingOptions.PrintBackgroundOnly)
        {
            // Background-only output uses the full 0 to 255 range for the thresholds.
            _cardPrintSettings.DitheringSettings.Black = 0;
            _cardPrintSettings.DitheringSettings.White = 255;
        }

        try
        {
            var bitmapSource = GetDitheredCanvas(canvas, printingOptions);

            // The returned print queue is disposed right away; the null returned by the PNG path
            // is skipped by ?.
            Print(bitmapSource, printingOptions)?.Dispose();
        }
        finally
        {
            _cardPrintSettings.DitheringSettings.Black = previousBlack;
            _cardPrintSettings.DitheringSettings.White = previousWhite;
        }
    }

    /// <summary>
    /// Returns the print queue used, or null when the bitmap is saved to a file instead; callers
    /// dispose the queue, as Print(Canvas) does.
    /// </summary>
    public PrintQueue? Print(BitmapSource bitmapSource, PrintingOptions printingOptions, string? jobName = null)
    {
        // The default-printer fallback is written back into the options, so the dialog and the
        // caption both see it.
        if(string.IsNullOrEmpty(printingOptions.Printer)) printingOptions.Printer = Printers.DefaultPrinter;

        // This runs after Print(Canvas) has already dithered, so it affects later dithering that
        // uses these shared settings.
        if(printingOptions.MitreLabels) _cardPrintSettings.DitheringSettings.HighFrequencyStrength = 0.15;

        // Background-only prints with a save location go to a PNG file and no print dialog is
        // opened.
        if(printingOptions.PrintBackgroundOnly && !string.IsNullOrWhiteSpace(printingOptions.PrintSaveLocation))
        {
            CyvaTro.Concrete.BitmapImages.SavePng(bitmapSource, printingOptions.PrintSaveLocation);
            return null;
        }

        var drawingVisual = new DrawingVisual();

        // A missing default background size counts as 0, so the card layout size wins in the Max
        // below.
        var width = (float)(_cardPrintSettings.PrintSettings.DefaultBackgroundSize?.Width ?? 0);
        var height = (float)(_cardPrintSettings.PrintSettings.DefaultBackgroundSize?.Height ?? 0);

        // Sizes are in inches and times 96 give WPF units; e.g. a card 8 inches wide gives 768.
        var printWidth = Math.Max(printingOptions.FrontCardLayout.CardWidth, width) * WpfDefaultDpi;
        var printHeight = Math.Max(printingOptions.FrontCardLayout.CardHeight, height) * WpfDefaultDpi;

        var printDialog = _printDialogService.IntializePrintDialog(printingOptions.Printer, printingOptions.Copies, printWidth, printHeight);

        using(var drawContext = drawingVisual.RenderOpen())
        {
            drawContext.DrawRectangle(null, null, new Rect(0, 0, printWidth, printHeight));

            // Buffer is in inches; when it is null the product is null and the printer's
            // imageable-area origin is used instead. A buffer of 0.1 gives 9.6 units.
            var offsetX = _cardPrintSettings.PrintSettings.Buffer * WpfDefaultDpi ?? printDialog.PrintQueue.GetPrintCapabilities().PageImageableArea.OriginWidth;
            var offsetY = _cardPrintSettings.PrintSettings.Buffer * WpfDefaultDpi ?? printDialog.PrintQueue.GetPrintCapabilities().PageImageableArea.OriginHeight;

            // BitmapSource Width and Height are in 1/96-inch units taken from its DPI, so the
            // image keeps its physical size.
            drawContext.DrawImage(bitmapSource, new(offsetX, offsetY, bitmapSource.Width, bitmapSource.Height));
            // The caption must be drawn before the using block closes the drawing context.
            DrawSettings(drawingVisual, drawContext, printingOptions, offsetX, offsetY, printHeight);
        }

        // The job name defaults to the front layout's card name.
        printDialog.PrintVisual(drawingVisual, jobName ?? printingOptions.FrontCardLayout.CardName);

        return printDialog.PrintQueue;
    }

    /// <summary>
    /// When DrawSettings is set, writes the current Black and White thresholds as text. With
    /// FbiLeaveBlank the lines are set in two columns at a fixed spot shifted by the print offsets.
    /// Otherwise they form one block placed from the margins and the page height, with a printer
    /// label line added for label prints.
    /// </summary>
    private void DrawSettings(DrawingVisual drawingVisual, DrawingContext drawingContext, PrintingOptions printingOptions, double x, double y, double height)
    {
        if(!printingOptions.DrawSettings) return;

        var textObjects = new string[] { $"Black: {_cardPrintSettings.DitheringSettings.Black}", $"White: {_cardPrintSettings.DitheringSettings.White}" };

        var textContent = string.Join(Environment.NewLine, textObjects);

        var fontSize = printingOptions.DrawSettingsPlacement == DrawSettingsPlacement.FbiLeaveBlank ? 10 : 14;

        if(printingOptions.DrawSettingsPlacement == DrawSettingsPlacement.FbiLeaveBlank)
        {
            var offsetX = _cardPrintSettings.PrintOffsetX;
            var offsetY = _cardPrintSettings.PrintOffsetY;

            // RemoveEmptyEntries drops blank lines, so only real lines are shared between the
            // columns.
            var lines = textContent.Split([Environment.NewLine], StringSplitOptions.RemoveEmptyEntries);

            // The first column takes half the lines, rounded up and at least one: two lines give 1
            // and 1, three give 2 and 1.
            var firstHalfCount = Math.Max(1, (int)Math.Ceiling(lines.Length / 2.0));

            var firstHalfText = string.Join(Environment.NewLine, [.. lines.Take(firstHalfCount)]);
            // The fixed spot is 600 units across and 15 down from the image origin, plus the print
            // offsets.
            var startPoint = new Point(x + 600 + offsetX, y + 15 + offsetY);

            var firstHalfFormatted = new FormattedText(
                firstHalfText,
                System.Threading.Thread.CurrentThread.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface("Verdana"),
                fontSize,
                Brushes.Black,
                VisualTreeHelper.GetDpi(drawingVisual).PixelsPerDip);

            drawingContext.DrawText(firstHalfFormatted, startPoint);

            var secondHalfText = string.Join(Environment.NewLine, [.. lines.Skip(firstHalfCount)]);
            // The second column starts 3 units to the right of the first column's full width,
            // trailing spaces included, at the same top.
            var secondStartPoint = new Point(startPoint.X + firstHalfFormatted.WidthIncludingTrailingWhitespace + 3, startPoint.Y);

            // With a single line the second half is empty and nothing more is drawn.
            if(!string.IsNullOrWhiteSpace(secondHalfText))
            {
                var secondHalfFormatted = new FormattedText(
                    secondHalfText,
                    System.Threading.Thread.CurrentThread.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new Typeface("Verdana"),
                    fontSize,
                    Brushes.Black,
                    VisualTreeHelper.GetDpi(drawingVisual).PixelsPerDip);

                drawingContext.DrawText(secondHalfFormatted, secondStartPoint);
            }

            return;
        }

        // Only the non-FbiLeaveBlank placement gets the printer label line.
        if(printingOptions.MitreLabels) textContent += $"{Environment.NewLine}{printingOptions.Printer} using CyvaTro {DateTime.Now:MM/dd/yy HH:mm:ss}";

        // A zero margin in the options means the settings margin is used, and margins are inches
        // times 96. The text then sits three quarters of the way down the print height; e.g. a
        // height of 576 puts it 432 units below the margin point.
        var printPoint = new Point(x + (printingOptions.MarginLeft == 0 ? _cardPrintSettings.PrintSettings.MarginLeft : printingOptions.MarginLeft) * WpfDefaultDpi,
                              y + (printingOptions.MarginTop == 0    ? _cardPrintSettings.PrintSettings.MarginTop : printingOptions.MarginTop)  * WpfDefaultDpi + height * 0.75);

        var formattedText = new FormattedText(
            textContent,
            System.Threading.Thread.CurrentThread.CurrentCulture,
            FlowDirection.LeftToRight,
            new Typeface("Verdana"),
            fontSize,
            Brushes.Black,
            VisualTreeHelper.GetDpi(drawingVisual).PixelsPerDip);

        drawingContext.DrawText(formattedText, printPoint);
    }

    /// <summary>
    /// Rasterises the canvas at InputDPI and converts it to grey. Background-only output is resized
    /// and returned undithered. Otherwise only the fingerprint section is dithered at input
    /// resolution and copied into the resized image at the matching output-DPI section. When there
    /// is no section, the whole image is dithered and returned without that resize.
    /// </summary>
    public BitmapSource GetDitheredCanvas(Canvas canvas, PrintingOptions printingOptions)
    {
        var inputDpi = (_cardPrintSettings.DitheringSettings.InputDPI);

        // Canvas sizes are WPF units; e.g. an InputDPI of 300 gives a scale of 3.125, so a
        // 768-unit-wide canvas renders 2400 pixels.
        var scale = inputDpi / WpfDefaultDpi;

        var width = (int)Math.Round(canvas.Width * scale);
        var height = (int)Math.Round(canvas.Height * scale);

        var bitmap = new RenderTargetBitmap(width, height, inputDpi, inputDpi, PixelFormats.Default);

        bitmap.Render(canvas);

        var image = bitmap.ToGrayImage();
            
        if(printingOptions.PrintBackgroundOnly)
        {
            image = image.Resize(_cardPrintSettings.DitheringSettings);
            return image.ImageToBitmapSource(_cardPrintSettings.DitheringSettings.OutputDPI);
        }

        // The section comes from the layout type at InputDPI, shifted by the print offsets.
        var fingerprintSection = GetFingerprintSection(printingOptions.FrontCardLayout.GetType(), _cardPrintSettings.DitheringSettings.InputDPI);
        fingerprintSection.Intersect(new(System.Drawing.Point.Empty, image.Size)); // gets only the part in the image

        // Intersect yields Rectangle.Empty when the section lies outside the image, and a zero
        // width or height is treated the same way.
        if(fingerprintSection == Rectangle.Empty || fingerprintSection.Width <= 0 || fingerprintSection.Height <= 0)
        {
            using var ditheredBitmap = image.Dither(_cardPrintSettings.DitheringSettings);
            return ditheredBitmap.BitmapToBitmapSource();
        }
        
        // The fingerprint area is dithered before the resize, so it is dithered at input
        // resolution.
        using var ditheredThumb = image.GetSubRect(fingerprintSection).Dither(_cardPrintSettings.DitheringSettings);
        using var ditheredThumbImage = ditheredThumb.ToImage<Gray, byte>();

        image = image.Resize(_cardPrintSettings.DitheringSettings);
        
        // The target section is recomputed at OutputDPI to use the same coordinates as the output
        // image.
        var fingerprintSectionOutput = GetFingerprintSection(printingOptions.FrontCardLayout.GetType(), _cardPrintSettings.DitheringSettings.OutputDPI);
        fingerprintSectionOutput.Intersect(new(System.Drawing.Point.Empty, image.Size)); // gets only the part in the image

            // The dithered patch and the output section can differ in size, so the copy uses the
            // smaller width and height, taken from each one's top-left corner.
            var fittedWidth = Math.Min(fingerprintSectionOutput.Width, ditheredThumbImage.Width);
            var fittedHeight = Math.Min(fingerprintSectionOutput.Height, ditheredThumbImage.Height);

            fingerprintSectionOutput.Width = fittedWidth;
            fingerprintSectionOutput.Height = fittedHeight;

            if (fittedWidth > 0 && fittedHeight > 0)
            {
                var donorRect = new Rectangle(0, 0, fittedWidth, fittedHeight);
                using var ditheredThumbImageFit = ditheredThumbImage.GetSubRect(donorRect);
                using var imageRegion = image.GetSubRect(fingerprintSectionOutput);
                // Emgu's GetSubRect returns a view sharing memory with its parent, so this copy
                // writes the dithered pixels straight into image.
                ditheredThumbImageFit.CopyTo(imageRegion);
            }
                
        return image.ImageToBitmapSource(_cardPrintSettings.DitheringSettings.OutputDPI);
    }

    /// <summary>
    /// Builds the scan layout for the card layout type at the given DPI and shifts its fingerprint
    /// section by the print offsets, which are converted from WPF units to that DPI.
    /// </summary>
    private Rectangle GetFingerprintSection(Type cardLayoutType, double dpi)
    {
        var cardLayout = new CardScanLayout(cardLayoutType, dpi);
        var fingerprintSection = cardLayout.GetFingerprintSection();

            // An empty section is returned unshifted so the Rectangle.Empty test in
            // GetDitheredCanvas still matches it.
            if (fingerprintSection == Rectangle.Empty)
            {
                return fingerprintSection;
            }

            double scale = dpi / WpfDefaultDpi;

            // e.g. a PrintOffsetX of 10 at 300 DPI moves the section 31 pixels (31.25 rounded).
            fingerprintSection.Offset(
                (int)Math.Round(_cardPrintSettings.PrintOffsetX * scale),
                (int)Math.Round(_cardPrintSettings.PrintOffsetY * scale)
            );

        return fingerprintSection;
    }

}
