/*
 * Builds a grayscale step tablet. The top half steps from black to light across equal-width
 * segments, and the bottom half holds the same steps mirrored left to right.
 */
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;

namespace CyvaTro.Printing.Services
{
    public static class StepTabletService
    {
        public static Bitmap GenerateStepTablet(Size size, int levels)
        {
            // Trims the width to a multiple of levels and the height to an even number, so the
            // segments and the two halves come out equal. For example, width 1000 with 11 levels
            // becomes 990, which gives 90-pixel segments.
            size.Width = size.Width / levels * levels;
            size.Height = size.Height / 2 * 2;

            var segmentWidth = (float)size.Width / levels;

            byte[] imageData = new byte[size.Width * size.Height];

            // With 11 levels, delta is round(25.6) = 26, so the tenth step is 260, which the clamp
            // lowers to 255.
            double delta = Math.Round((float)256 / (levels - 1));
            for (int y = 0; y < size.Height / 2; y++)
            {
                for (int x = 0; x < size.Width; x++)
                {
                    double level = (int)(x / segmentWidth) * delta;
                    level = Math.Min(255, level);

                    imageData[x + (y * size.Width)] = (byte)level;
                }
            }

            // Copies the top half into the bottom half and then reverses that block. Because every
            // row is identical, the reversal acts as a horizontal mirror.
            Array.Copy(imageData, 0, imageData, imageData.Length / 2, imageData.Length / 2);
            Array.Reverse(imageData, imageData.Length / 2, imageData.Length / 2);

            using var image = new Image<Gray, byte>(size)
            {
                Bytes = imageData
            };

            return image.ToBitmap();
        }
    }
}
