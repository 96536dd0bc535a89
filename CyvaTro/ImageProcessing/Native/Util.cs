/*
 * Disposes EmguCV objects through ref parameters and sets the caller's variable to null, so a
 * repeat call on the same variable does nothing.
 */
using Emgu.CV.Structure;
using Emgu.CV.Util;
using Gray = Emgu.CV.Structure.Gray;

namespace CyvaTro.ImageProcessing.Native
{
    public static class Util
    {
        public static void ReleaseImage(ref Emgu.CV.Image<Gray, byte> obj)
        {
            if (obj != null)
            {
                obj.Dispose();
                // Clearing through ref keeps the caller from disposing this object twice.
                obj = null!;
            }
        }

        public static void ReleaseContours(ref VectorOfVectorOfPoint obj)
        {
            if (obj != null)
            {
                obj.Dispose();
                obj = null!;
            }
        }
    }
}
