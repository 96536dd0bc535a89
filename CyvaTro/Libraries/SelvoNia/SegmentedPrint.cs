/*
 * Holds one print cut from a capture: its bounds, finger type, quality grade, outline points and
 * an optional image. The DisposePrintImage flag controls whether Dispose releases the image, and
 * both constructors set it to true only when they create an image.
 */
using CyvaTro.Libraries.SelvoNia.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace CyvaTro.Libraries.SelvoNia
{
    public class SegmentedPrint : IDisposable
    {
        private Rectangle bounds;
        private readonly List<Point> region;

        /// <summary>
        /// A zero bitmap handle leaves PrintImage null and DisposePrintImage false.
        /// </summary>
        internal SegmentedPrint(IntPtr bitmapHandle,
                                Rectangle bounds,
                                FingerType fingerType,
                                ImageQuality imageQuality,
                                List<Point> region)
        {
            this.bounds = bounds;
            this.FingerType = fingerType;
            this.ImageQuality = imageQuality;
            this.region = region;
            if (bitmapHandle != IntPtr.Zero)
            {
                this.PrintImage = Image.FromHbitmap(bitmapHandle);
                this.DisposePrintImage = true;
            }
        }

        /// <summary>
        /// The region is copied into a new list, and the image is cloned rather than shared, so
        /// this object owns the image it disposes.
        /// </summary>
        internal SegmentedPrint(SegmentedPrint other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other), string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, nameof(other)));
            }
            this.bounds = other.bounds;
            this.FingerType = other.FingerType;
            this.ImageQuality = other.ImageQuality;
            this.region = new List<Point>(other.region);
            if (other.PrintImage is not null)
            {
                this.PrintImage = other.PrintImage.Clone() as Image;
                this.DisposePrintImage = true;
            }
        }

        ~SegmentedPrint()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The image is released only when disposing and when DisposePrintImage is still true. A
        /// caller that takes over the image can set the flag to false to keep it alive.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.DisposePrintImage && this.PrintImage is not null)
                {
                    this.PrintImage.Dispose();
                    this.PrintImage = null;
                }
            }
        }

        public Rectangle Bounds => this.bounds;
        public bool DisposePrintImage { get; set; } = false;
        public FingerType FingerType { get; }
        public ImageQuality ImageQuality { get; }
        public Image? PrintImage { get; private set; }
        /// <summary>
        /// Returns the internal list itself, so changes made through it alter this print's region.
        /// </summary>
        public ICollection<Point> Region => this.region;
    }
}
