/*
 * Builds a WPF canvas from an EftsFile by creating fresh instances of the front and optional back
 * ICardLayout controls, handing each direct child of a layout's content to the first matching
 * PrintFeature, and stacking the pages vertically before IPrintService prints them. When
 * PrintingOptions.MitreLabels is set, the canvas is generated twice: the first pass hides label
 * fields, and the second hides everything else while recording label image bounds in
 * MitreLabelBoxes. Each recorded box is then copied from the second dithered image into the first.
 * MitreLabelPass and MitreLabelBoxes are instance state shared by GenerateCanvas, PrintPage and
 * Print, so PrintMitre sets the flag before each pass. PrintingOptions must be assigned before any
 * public method runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Emgu.CV;
using Emgu.CV.Structure;
using CyvaTro.Efts;
using CyvaTro.Models;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Controls;
using CyvaTro.Printing.Helpers;

namespace CyvaTro.Printing.CardPrinting.Services
{
    [Export(typeof(ICardPrintService))]
    [ExportMetadata("IsNullObject", false)]
    public class CardPrintService : ICardPrintService
    {
        /// <summary>
        /// WPF lays out in units of 1/96 inch; multiplying margins by this converts them into
        /// layout units, and dividing OutputDPI by it gives the scale from layout units to
        /// dithered-image pixels.
        /// </summary>
        const float WpfDefaultDpi = 96f;

        private readonly CardPrintSettings _cardPrintSettings;
        /// <summary>
        /// Print uses the first entry in array order whose IsFeature accepts an element, so when
        /// several features match, their order decides which one runs.
        /// </summary>
        private readonly PrintFeature[] _printFeatures;
        private readonly MitreSettings _mitreSettings;
        private readonly IPrintService _printService;
        private readonly IEnumerable<ICardLayout> _cardLayouts;

        /// <summary>
        /// Bounds of label images recorded in the second pass. Print adds them relative to the
        /// layout content, and OffsetMitreLabelBoxes then shifts them by the margins and, on the
        /// back page, by the front page height, which brings them into whole-canvas coordinates.
        /// </summary>
        private List<Rect> MitreLabelBoxes { get; set; } = new List<Rect>();
        /// <summary>
        /// Controls what Print renders in label mode: false renders non-label fields and hides
        /// labels, and true does the reverse.
        /// </summary>
        private bool MitreLabelPass { get; set; }

        [ImportingConstructor]
        public CardPrintService(CardPrintSettings cardPrintSettings,
            [ImportMany] PrintFeature[] printFeatures,
            MitreSettings mitreSettings,
            IPrintService printService,
            [ImportMany] IEnumerable<ICardLayout> cardLayouts)
        {
            _printFeatures = printFeatures;
            _cardPrintSettings = cardPrintSettings;
            _mitreSettings = mitreSettings;
            _printService = printService;
            _cardLayouts = cardLayouts;
        }

        public bool IsNullObject => false;

        /// <summary>
        /// GenerateCanvas and Print also write FrontCardLayout, PrintBackground and SlapRotation
        /// into this object, so those values travel with it to IPrintService.
        /// </summary>
        public PrintingOptions PrintingOptions { get; set; }

        public async Task PrintAsync(EftsFile efts)
        {
            if (PrintingOptions.MitreLabels)
                await PrintMitre(efts);
            else
            {
                var canvas = GenerateCanvas(efts);
                _printService.Print(canvas, PrintingOptions);
                // The only thing awaited is an already-completed task, so the work runs
                // synchronously on the caller's thread.
                await Task.CompletedTask;
            }
        }

        private async Task PrintMitre(EftsFile efts)
        {
            // The first pass skips any MitreLabel fields and prints the rest.
            MitreLabelPass = false;
            // The first pass becomes the base image, converted to 8-bit grayscale so that regions
            // can be copied into it from the second pass.
            using var firstPassBitmap = _printService.GetDitheredCanvas(GenerateCanvas(efts), PrintingOptions).BitmapSourceToBitmap();

            using var firstPassImage = firstPassBitmap.ToImage<Gray, Byte>();

            // The second pass skips any non-MitreLabel fields and prints the MitreLabel fields.
            MitreLabelBoxes.Clear();
            // The list was cleared just before this, so it holds only boxes recorded during this
            // pass.
            MitreLabelPass = true;
            // The label pass is dithered with the thresholds forced to 0 and 255, and the saved
            // values are written back right after. The first pass and later prints therefore keep
            // the configured thresholds.
            var currentBlack = _cardPrintSettings.DitheringSettings.Black;
            var currentWhite = _cardPrintSettings.DitheringSettings.White;
            _cardPrintSettings.DitheringSettings.Black = 0;
            _cardPrintSettings.DitheringSettings.White = 255;
            using var secondPassBitmap = _printService.GetDitheredCanvas(GenerateCanvas(efts), PrintingOptions).BitmapSourceToBitmap();
            _cardPrintSettings.DitheringSettings.Black = currentBlack;
            _cardPrintSettings.DitheringSettings.White = currentWhite;

            using var secondPassImage = secondPassBitmap.ToImage<Gray, Byte>();

            // Boxes are in layout units. For example, an OutputDPI of 600 gives a scale of 6.25,
            // so a box edge at 96 units maps to pixel 600.
            float scale = _cardPrintSettings.DitheringSettings.OutputDPI / WpfDefaultDpi;
            // Bounds use the smaller width and height of the two images, so every clipped
            // rectangle exists in both.
            var imageBounds = new Rectangle(
                0,
                0,
                Math.Min(firstPassImage.Width, secondPassImage.Width),
                Math.Min(firstPassImage.Height, secondPassImage.Height)
            );

            foreach (var box in MitreLabelBoxes)
            {
                var rect = ScaleAndClamp(box, scale, imageBounds);
                // A box lying entirely outside the image intersects to an empty rectangle and is
                // skipped.
                if (rect.IsEmpty) continue;

                using var roiSecondPass = secondPassImage.GetSubRect(rect);
                using var roiFirstPass = firstPassImage.GetSubRect(rect);
                // Emgu CV's GetSubRect returns a region that shares pixel data with its parent, so
                // this copy writes the label pixels directly into firstPassImage.
                roiSecondPass.CopyTo(roiFirstPass);
            }

            var bitmapSource = firstPassImage.ImageToBitmapSource(_cardPrintSettings.DitheringSettings.OutputDPI);
            _printService.Print(bitmapSource, PrintingOptions);
            await Task.CompletedTask;
        }

        /// <summary>
        /// Returns the dithered bitmap of a single generated canvas without printing it and without
        /// the two-pass label merge.
        /// </summary>
        public async Task<Bitmap> GenerateAsync(EftsFile efts)
        {
            await Task.CompletedTask;
            return _printService.GetDitheredCanvas(GenerateCanvas(efts), PrintingOptions).BitmapSourceToBitmap();
        }

        public Canvas GenerateCanvas(EftsFile efts)
        {

            var canvas = new Canvas
            {
                Background = System.Windows.Media.Brushes.White
            };

            // With no front layout chosen, the saved FrontLayout name is checked against the
            // exported layouts. An unknown name is replaced by "FD258" and saved, so the fallback
            // persists, and the matching layout is then cached on PrintingOptions for later calls.
            if (PrintingOptions.FrontCardLayout == null)
            {
                if (!_cardLayouts.Any(x => x.CardName == _cardPrintSettings.FrontLayout))
                {
                    _cardPrintSettings.FrontLayout = "FD258";
                    _cardPrintSettings.Save();
                }

                PrintingOptions.FrontCardLayout = _cardLayouts.FirstOrDefault(x => x.CardName == _cardPrintSettings.FrontLayout);
            }
            var frontPage = PrintPage(efts, PrintingOptions.FrontCardLayout);
            canvas.Children.Add(frontPage);
            canvas.Height = frontPage.Height;
            canvas.Width = frontPage.Width;

            // Only boxes added while building the back page are shifted down by the front height.
            // For example, if the front page adds 2 boxes, backBoxStart is 2 and only index 2
            // onward moves.
            int backBoxStart = MitreLabelBoxes.Count;
            var backPage = PrintPage(efts, PrintingOptions.BackCardLayout);

            // The back page sits below the front page, so the canvas height is the sum of both
            // heights and the width is the larger of the two.
            if (backPage != null)
            {
                Canvas.SetLeft(backPage, 0);
                Canvas.SetTop(backPage, frontPage.Height);
                canvas.Children.Add(backPage);
                canvas.Height += backPage.Height;
                canvas.Width = Math.Max(canvas.Width, backPage.Width);
                OffsetMitreLabelBoxes(backBoxStart, 0, frontPage.Height);
            }

            // Measuring and arranging at the canvas's own size gives it and its children final
            // layout bounds even though the canvas is never placed in a window.
            canvas.UpdateLayout();
            canvas.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            canvas.Arrange(new Rect(0, 0, canvas.Width, canvas.Height));

            return canvas;
        }

        /// <summary>
        /// Creates a new control from the layout's runtime type, so each pass gets its own instance
        /// to modify. This requires a public parameterless constructor, and the method returns null
        /// when the layout is null or the created object is not a UserControl.
        /// </summary>
        private UserControl PrintPage(EftsFile efts, ICardLayout cardLayout)
        {
            if (cardLayout == null) return null;
            var layoutControl = Activator.CreateInstance(cardLayout.GetType()) as UserControl;
            if (layoutControl == null) return null;
            layoutControl.DataContext = efts;

            // A WPF element can have only one logical parent, so the control is removed from any
            // FixedPage before it is added to the canvas.
            var parentPanel = layoutControl.Parent as FixedPage;
            if (parentPanel != null)
            {
                parentPanel.Children.Remove(layoutControl);
            }

            int boxStart = MitreLabelBoxes.Count;
            PrintPage(efts, layoutControl);

            // A margin of zero in PrintingOptions falls back to the saved PrintSettings value, so
            // zero cannot override a nonzero saved margin.
            double marginLeft = PrintingOptions.MarginLeft == 0 ? _cardPrintSettings.PrintSettings.MarginLeft : PrintingOptions.MarginLeft;
            double marginRight = PrintingOptions.MarginRight == 0 ? _cardPrintSettings.PrintSettings.MarginRight : PrintingOptions.MarginRight;
            double marginTop = PrintingOptions.MarginTop == 0 ? _cardPrintSettings.PrintSettings.MarginTop : PrintingOptions.MarginTop;
            double marginBottom = PrintingOptions.MarginBottom == 0 ? _cardPrintSettings.PrintSettings.MarginBottom : PrintingOptions.MarginBottom;

            // Margins are treated as inches. For example, 0.25 becomes 24 layout units, and the
            // control grows by the same amounts so its content is not squeezed.
            layoutControl.Margin = new Thickness(marginLeft * WpfDefaultDpi, marginTop * WpfDefaultDpi, marginRight * WpfDefaultDpi, marginBottom * WpfDefaultDpi);
            OffsetMitreLabelBoxes(boxStart, marginLeft * WpfDefaultDpi, marginTop * WpfDefaultDpi);
            layoutControl.Width += (marginLeft + marginRight) * WpfDefaultDpi;
            layoutControl.Height += (marginTop + marginBottom) * WpfDefaultDpi;

            Canvas.SetLeft(layoutControl, 0);
            Canvas.SetTop(layoutControl, 0);

            layoutControl.UpdateLayout();
            return layoutControl;
        }

        /// <summary>
        /// Lays out the control at its desired size so child positions and the transforms used for
        /// label bounds are valid. Nothing further happens if Content is not a DependencyObject.
        /// </summary>
        private void PrintPage(EftsFile efts, UserControl formControl)
        {
            formControl.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));

            formControl.Arrange(new Rect(0, 0, formControl.DesiredSize.Width, formControl.DesiredSize.Height));
            if (!(formControl.Content is DependencyObject content))
                return;

            Print(efts, content);
        }

        /// <summary>
        /// Every pass works on a freshly created control, so adding PrintOffsetX and PrintOffsetY
        /// to each child's position is applied once per instance and does not build up across
        /// passes.
        /// </summary>
        private void Print(EftsFile efts, DependencyObject content)
        {
            PrintingOptions.PrintBackground = _cardPrintSettings.PrintBackground;
            PrintingOptions.SlapRotation = _cardPrintSettings.SlapRotation;
            var contentCount = VisualTreeHelper.GetChildrenCount(content);
            for (int i = 0; i < contentCount; i++)
            {
                var child = VisualTreeHelper.GetChild(content, i);
                var element = child as UIElement;
                if (element != null)
                {
                    var left = DefaultNaNValue(Canvas.GetLeft(element));
                    var top = DefaultNaNValue(Canvas.GetTop(element));
                    Canvas.SetLeft(element, _cardPrintSettings.PrintOffsetX + left);
                    Canvas.SetTop(element, _cardPrintSettings.PrintOffsetY + top);

                    // An element with no matching feature yields null and is treated as a
                    // non-label; the null-conditional calls then do nothing.
                    var printFeature = _printFeatures.FirstOrDefault(printFeature => printFeature.IsFeature(element, PrintingOptions));
                    if (PrintingOptions.MitreLabels)
                    {
                        if (printFeature?.IsMitreLabel != true)
                        {
                            if (!MitreLabelPass) // Only present the non-labels to the normal pipeline
                            {
                                printFeature?.Print(efts, element, PrintingOptions);
                            }
                            else // Non-labels would overwrite the labels we already laid out, ruining the line thresholding
                            {
                                element.Visibility = Visibility.Hidden;
                            }
                        }
                        else if (MitreLabelPass)
                        {
                            printFeature?.Print(efts, element, PrintingOptions);
                            // The layout is refreshed after the feature prints so that RenderSize
                            // reflects the new content before its bounds are measured.
                            element.UpdateLayout();

                            // Only a BarChartField whose Content is an Image records a box. Other
                            // label fields are drawn in the second pass, but their pixels are not
                            // copied into the merged output.
                            if (content is Visual rootVisual)
                            {
                                if (element is BarChartField barChartField)
                                {
                                    if (barChartField.Content is System.Windows.Controls.Image barChartImage)
                                    {
                                        var boundsInPage = barChartImage.TransformToAncestor(rootVisual)
                                                .TransformBounds(new Rect(barChartImage.RenderSize));

                                        MitreLabelBoxes.Add(boundsInPage);
                                    }
                                }
                            }
                        }
                        else // On the normal pass, labels are left out
                        {
                            element.Visibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        printFeature?.Print(efts, element, PrintingOptions);
                    }
                }
            }
        }

        /// <summary>
        /// Canvas.GetLeft and GetTop return NaN when no position is set, and this turns that into 0
        /// so the print offset can be added to it.
        /// </summary>
        private double DefaultNaNValue(double value)
        {
            if (Double.IsNaN(value))
                return 0d;

            return value;
        }

        /// <summary>
        /// Rect is a struct, so each shifted copy has to be written back into the list.
        /// </summary>
        private void OffsetMitreLabelBoxes(int start, double dx, double dy)
        {
            for (int i = start; i < MitreLabelBoxes.Count; i++)
            {
                var box = MitreLabelBoxes[i];
                box.Offset(dx, dy);
                MitreLabelBoxes[i] = box;
            }
        }

        /// <summary>
        /// Edges are rounded outward and then clipped to the image. For example, at scale 6.25 a
        /// left edge of 10.3 gives floor(64.375) = 64, and a right edge of 20.1 gives ceil(125.625)
        /// = 126.
        /// </summary>
        private static System.Drawing.Rectangle ScaleAndClamp(System.Windows.Rect box, double scale, System.Drawing.Rectangle imageBounds)
        {
            return System.Drawing.Rectangle.Intersect(System.Drawing.Rectangle.FromLTRB(
                (int)System.Math.Floor(box.Left * scale),
                (int)System.Math.Floor(box.Top * scale),
                (int)System.Math.Ceiling(box.Right * scale),
                (int)System.Math.Ceiling(box.Bottom * scale)
            ), imageBounds);
        }
    };
}
