namespace CyvaTro.Contracts.Models.Printing
{
    /// <summary>
    /// A normalized region of a printed card (see <see cref="Abstract.IPrintFeature.ROI"/>).
    /// </summary>
    public struct Rect
    {
        /// <summary>
        /// A value type: copies are independent and unset members are 0.
        /// </summary>
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
