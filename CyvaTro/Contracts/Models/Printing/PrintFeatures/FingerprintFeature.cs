using CyvaTro.Contracts.Abstract;
using CyvaTro.Contracts.Enums.Printing;
using CyvaTro.Efts.Enums;
using System.Drawing;

namespace CyvaTro.Contracts.Models.Printing.PrintFeatures
{
    /// <summary>
    /// One finger's region on a card layout, plus the font and alignment of its printed position
    /// number.
    /// </summary>
    public class FingerprintFeature : IPrintFeature
    {
        public FingerPosition FingerPosition { get; set; }

        public Rect ROI { get; set; }

        public bool GetFromSlaps { get; set; }

        /// <summary>
        /// Gets or sets the font size used to display the finger position number, in points.
        /// </summary>
        public double FontSize { get; set; }

        /// <summary>
        /// Gets or sets the name of the font family used for text rendering.
        /// </summary>
        public string? FontFamily { get; set; }

        /// <summary>
        /// Gets or sets the vertical alignment of the text within its layout or container.
        /// </summary>
        public CyvaTro.Contracts.Enums.Printing.VerticalAlignment TextVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or sets the horizontal alignment of the text within its containing element.
        /// </summary>
        public CyvaTro.Contracts.Enums.Printing.HorizontalAlignment TextHorizontalAlignment { get; set; }
    }
}
