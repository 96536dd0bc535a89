/*
 * Builds a grayscale test bitmap split into three vertical bands. The left band has alternating
 * one-pixel vertical lines, the middle band is flat mid-gray, and the right band has alternating
 * one-pixel horizontal lines. Each band is written straight into one row-major byte buffer, which
 * then becomes the pixel data of an Emgu image.
 */
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;
using CyvaTro.ImageProcessing.Models;

namespace CyvaTro.Printing.Services
{
    public static class BarChartService
    {
        private const int _blackLevel = 32;

        private const int _midLevel = 127;

        private const int _whiteLevel = 255;

        public static Bitmap GenerateBarChart(Size size, DitheringSettings ditheringSettings)
        {
            // Rounds the width down to a multiple of 4, for example 1023 to 1020. Rows then need
            // no stride padding, so the flat Width*Height buffer lines up row for row with the
            // image.
            size.Width = size.Width / 4 * 4;

            byte[] imageData = new byte[size.Width * size.Height];

            // For width 300 the splits are 100 and 200, so each band is 100 pixels wide.
            int split1 = (int)(size.Width / 3d);
            int split2 = (int)(size.Width * 2 / 3d);

            GenerateVertical(imageData, split1, size);
            GenerateMidLevel(imageData, split1, split2, size);
            GenerateHorizontal(imageData, split2, size);

            using var image = new Image<Gray, byte>(size);
            image.Bytes = imageData;

            return image.ToBitmap();
        }

        private static void GenerateVertical(byte[] imageData, int split, Size size)
        {
            for (int x = 0; x < split; x++)
            {
                for (int y = 0; y < size.Height; y++)
                {
                    // Even columns get the dark level and odd columns white, which gives one-pixel
                    // vertical stripes.
                    if (x % 2 != 0)
                        imageData[x + y * size.Width] = _whiteLevel;
                    else
                        imageData[x + y * size.Width] = _blackLevel;
                }
            }
        }

        private static void GenerateMidLevel(byte[] imageData, int split1, int split2, Size size)
        {
            for (int x = split1; x < split2; x++)
            {
                for (int y = 0; y < size.Height; y++)
                {
                    imageData[x + y * size.Width] = _midLevel;
                }
            }
        }

        private static void GenerateHorizontal(byte[] imageData, int split, Size size)
        {
            for (int y = 0; y < size.Height; y++)
            {
                for (int x = split; x < size.Width; x++)
                {
                    // Even rows are white and odd rows dark, which gives one-pixel horizontal
                    // stripes across the right band.
                    if (y % 2 != 0)
                        imageData[x + y * size.Width] = _blackLevel;
                    else
                        imageData[x + y * size.Width] = _whiteLevel;
                }
            }
        }
    }
}
