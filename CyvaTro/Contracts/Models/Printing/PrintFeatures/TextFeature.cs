/*
 * Places one text value on a printed card: a region of interest, the field and column that name
 * the value, font settings, optional date and general formatting strings, and text alignment
 * within the region.
 */
using CyvaTro.Contracts.Abstract;
using CyvaTro.Contracts.Enums.Printing;
using System.Drawing;

namespace CyvaTro.Contracts.Models.Printing.PrintFeatures
{
    public class TextFeature : IPrintFeature
    {
        public Rect ROI { get; set; }
        public string? Field { get; set; }
        public string? Column { get; set; }
        public string? FontFamily { get; set; }
        public double FontSize { get; set; }
        /// <summary>
        /// Optional format string for date values, kept apart from the general Formatting string.
        /// </summary>
        public string? DateFormat { get; set; }
        public string? Formatting { get; set; }
        public bool DisplayDescription { get; set; }

        /// <summary>
        /// Gets or sets the vertical alignment.
        /// </summary>
        public VerticalAlignment TextVerticalAlignment { get; set; }

        /// <summary>
        /// Gets or sets the horizontal alignment.
        /// </summary>
        public HorizontalAlignment TextHorizontalAlignment { get; set; }
    }
}
