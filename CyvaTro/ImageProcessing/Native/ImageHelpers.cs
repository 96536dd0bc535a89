/*
 * Helpers for single-channel 8-bit EmguCV images: one exposes the raw pixel buffer as a byte
 * pointer, and the other returns a new image with each pixel subtracted from 255.
 */
using System;
using Emgu.CV;
using Emgu.CV.Structure;

namespace CyvaTro.ImageProcessing.Native
{
    public static class ImageHelpers
    {
        /// <summary>
        /// Returns pointer to the underlying EmguCV Image data.
        /// </summary>
        public static unsafe byte* GetPtr(Emgu.CV.Image<Gray, byte> img)
        {
            if (img == null) throw new ArgumentNullException(nameof(img));
            Mat mat = img.Mat;
            if (mat.NumberOfChannels != 1)
                throw new InvalidOperationException("Expected 1-channel Gray image.");
            // The pointer is usable only while img and its Mat stay undisposed.
            nint dataPtr = mat.DataPointer;
            return (byte*)dataPtr.ToPointer();
        }

        public static Emgu.CV.Image<Gray, byte> Invert(Emgu.CV.Image<Gray, byte> img)
        {
            // For example, a pixel of 10 becomes 245.
            return 255.0 - img;
        }
    }
}
