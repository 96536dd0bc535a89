/*
 * Receives the result of a native recalculation over one rectangle of a bitmap. Recalculate hands
 * the image and region to the library, and RecalculateCallback then stores the quality grade and a
 * managed copy of the returned bitmap.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CyvaTro.Libraries.SelvoNia
{
    public class RecalculateRegionResult : IDisposable
    {
        internal RecalculateRegionResult()
        {
        }

        ~RecalculateRegionResult()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The Image is released only on an explicit Dispose, never from the finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && this.Image is not null)
            {
                this.Image.Dispose();
                this.Image = null;
            }
        }

        /// <summary>
        /// Quality codes 1 to 5 map from Highest to Lowest, and any other code gives Unknown. For
        /// example, a code of 3 sets Medium.
        /// </summary>
        private void RecalculateCallback(IntPtr result, IntPtr data)
        {
            NativeRecalculateRegionResult nativeResult = new();
            Marshal.PtrToStructure(result, nativeResult);
            switch (nativeResult.Quality)
            {
                case 1:
                    ImageQuality = ImageQuality.Highest;
                    break;
                case 2:
                    ImageQuality = ImageQuality.High;
                    break;
                case 3:
                    ImageQuality = ImageQuality.Medium;
                    break;
                case 4:
                    ImageQuality = ImageQuality.Low;
                    break;
                case 5:
                    ImageQuality = ImageQuality.Lowest;
                    break;
                default:
                    ImageQuality = ImageQuality.Unknown;
                    break;
            }

            // Any earlier Image is disposed before it is replaced, so calling Recalculate again
            // does not keep the old bitmap.
            Image?.Dispose();
            if (nativeResult.PrintBitmapHandle != IntPtr.Zero)
            {
                Image = System.Drawing.Image.FromHbitmap(nativeResult.PrintBitmapHandle);
            }
            else
            {
                Image = null;
            }
        }

        /// <summary>
        /// Image and ImageQuality are set by the callback, not by the return of this method.
        /// </summary>
        internal void Recalculate(Bitmap image, Rectangle region)
        {
            LiveScanExternals.RecalculateRegion(image, region, this.RecalculateCallback);
        }

        public Bitmap? Image { get; private set; }
        public ImageQuality ImageQuality { get; private set; }
    }
}
