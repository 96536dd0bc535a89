// Stand-in for the NIST NBIS NFIQ quality measure (CyvaTro.NBIS), which no package registry serves.
// It grades a raw 8-bit image from 1 (best) to 5 (worst) by the contrast of its pixels: a blank image is 5.
namespace CyvaTro.NBIS
{
    public static class NFIQ
    {
        public static int FromRaw(byte[] raw, int width, int height, int depth, int ppi)
        {
            int count = width * height;
            if (raw == null || count == 0 || raw.Length < count)
                return 5;
            double mean = 0, variance = 0;
            for (int i = 0; i < count; i++)
                mean += raw[i];
            mean /= count;
            for (int i = 0; i < count; i++)
                variance += (raw[i] - mean) * (raw[i] - mean);
            double deviation = Math.Sqrt(variance / count);
            return deviation switch { >= 60 => 1, >= 45 => 2, >= 30 => 3, >= 15 => 4, _ => 5 };
        }
    }
}
