using CyvaTro.Contracts.Abstract;
using CyvaTro.Efts.Enums;
using System.Drawing;

namespace CyvaTro.Contracts.Models.Printing.PrintFeatures
{
    /// <summary>
    /// Signature placement on a card layout. Unlike the other features, it carries no font or
    /// alignment settings.
    /// </summary>
    public class SignatureFeature : IPrintFeature
    {
        /// <summary>
        /// Identifies what type of signature would be captured for the <see cref="CyvaTro.Efts.Enums.RecordType"/>.
        /// Defaults to <see cref="CyvaTro.Efts.Enums.SignatureType.Unspecified"/>.
        /// </summary>
        public SignatureType SignatureType { get; set; }

        /// <summary>
        /// Region of interest for specified <see cref="CyvaTro.Efts.Enums.SignatureType"/>.
        /// </summary>
        public Rect ROI { get; set; }
    }
}
