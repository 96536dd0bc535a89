/*
 * Computes an Otsu threshold for a bitmap. The locked pixel bytes are copied out and counted into
 * a 256-bin histogram. Each split k from 1 to 254 is then scored by its between-class variance,
 * and the best-scoring k is returned. Px and Mx sum counts and level-weighted counts over a bin
 * range.
 */
namespace CyvaTro.Efts.Classes
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    public static class OtsuThresholding
    {
        public static int GetOtsuThreshold(this Bitmap bmp)
        {
            float[] variance = new float[256];
            int[] hist = new int[256];

            variance.Initialize();

            // Lock the bitmap data.
            BitmapData m_data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly,
                bmp.PixelFormat);

            // Declare an array to hold the bytes of the bitmap.
            // This code is specific to a bitmap with continuous tone.
            int m_bytes = m_data.Height * m_data.Stride;
            byte[] m_RGB_values = new byte[m_bytes];
            Marshal.Copy(m_data.Scan0, m_RGB_values, 0, m_RGB_values.Length);

            // Each pixel is read as one byte at row*stride + column, which skips the stride
            // padding; with stride 104, row 2 and column 5, byte 213 is read.
            GetHistogram(m_RGB_values, bmp.Width, bmp.Height, m_data.Stride, hist);

            for (int k = 1; k < 255; ++k)
            {
                float p1 = Px(0, k, hist);
                float p2 = Px(k + 1, 255, hist);
                float p1_p2 = p1 * p2;

                // When one side is empty, its weighted sum is zero too, so diff is zero and the
                // score is 0 instead of a division by zero.
                if (p1_p2 == 0)
                {
                    p1_p2 = 1;
                }

                // Counts stand in for probabilities: (M1*P2 - M2*P1)^2/(P1*P2) equals the usual
                // between-class variance times the squared pixel total, so the best k is
                // unchanged.
                float diff = Mx(0, k, hist) * p2 - Mx(k + 1, 255, hist) * p1;
                variance[k] = diff * diff / p1_p2;
            }

            // Unlock the bytes.
            bmp.UnlockBits(m_data);

            return (byte)FindMax(variance, 256);
        }

        // Probability of k
        private static float Px(int init, int end, int[] hist)
        {
            int sum = 0;

            for (int i = init; i <= end; ++i)
            {
                sum += hist[i];
            }

            return (float)sum;
        }

        // Mean level of k
        private static float Mx(int init, int end, int[] hist)
        {
            long sum = 0;
            for (int i = init; i <= end; ++i)
            {
                sum += (long)i * hist[i];
            }

            return (float)sum;
        }

        /// <summary>
        /// Scans only indexes 1 to n-2 with a strict comparison, so ties keep the lowest k and an
        /// all-zero array gives 0.
        /// </summary>
        private static int FindMax(float[] vec, int n)
        {
            float maxVec = 0;
            int idx = 0;
            int i;

            for (i = 1; i < n - 1; ++i)
            {
                if (vec[i] > maxVec)
                {
                    maxVec = vec[i];
                    idx = i;
                }
            }

            return idx;
        }

        private static void GetHistogram(byte[] p, int w, int h, int ws, int[] hist)
        {
            hist.Initialize();

            for (int i = 0; i < h; ++i)
            {
                for (int j = 0; j < w; ++j)
                {
                    var pos = (i * ws) + j;
                    ++(hist[(int)p[pos]]);
                }
            }
        }
    }
}
