// Stand-in for SourceAFIS (fingerprint template extraction and matching), which no package registry serves here.
// A template is the ridge-orientation field of the print (8x8-pixel blocks at 500 dpi, with a foreground mask); the
// matcher slides one field over the other and scores how well the orientations agree (0 = no agreement, 100 = same).
using System;
using System.IO;

namespace SourceAFIS
{
    public class FingerprintImageOptions
    {
        public double Dpi { get; set; } = 500;
    }

    public class FingerprintImage
    {
        public FingerprintImage(int width, int height, byte[] pixels, FingerprintImageOptions? options = null)
        {
            if (pixels == null || pixels.Length < width * height)
                throw new ArgumentException("The pixel array is smaller than the image.", nameof(pixels));
            Width = width;
            Height = height;
            Pixels = pixels;
            Dpi = options?.Dpi ?? 500;
        }

        public int Width { get; }
        public int Height { get; }
        public byte[] Pixels { get; }
        public double Dpi { get; }
    }

    public class FingerprintTemplate
    {
        internal const int Block = 8;
        private const double MinimumVariance = 100;

        internal int Columns { get; }
        internal int Rows { get; }
        internal double[] Angles { get; }   // ridge orientation per block, radians in [0, pi)
        internal bool[] Foreground { get; }

        public FingerprintTemplate(FingerprintImage? image)
        {
            if (image == null)
                throw new ArgumentNullException(nameof(image));
            double scale = image.Dpi / 500.0;
            int width = Math.Max(1, (int)(image.Width / scale)), height = Math.Max(1, (int)(image.Height / scale));
            byte Pixel(int x, int y) => image.Pixels[Math.Min(image.Height - 1, (int)(y * scale)) * image.Width + Math.Min(image.Width - 1, (int)(x * scale))];

            Columns = width / Block;
            Rows = height / Block;
            Angles = new double[Columns * Rows];
            Foreground = new bool[Columns * Rows];
            for (int by = 0; by < Rows; by++)
                for (int bx = 0; bx < Columns; bx++)
                {
                    double gxx = 0, gyy = 0, gxy = 0, sum = 0, sum2 = 0;
                    for (int y = by * Block; y < by * Block + Block; y++)
                        for (int x = bx * Block; x < bx * Block + Block; x++)
                        {
                            int gx = Pixel(Math.Min(width - 1, x + 1), y) - Pixel(Math.Max(0, x - 1), y);
                            int gy = Pixel(x, Math.Min(height - 1, y + 1)) - Pixel(x, Math.Max(0, y - 1));
                            gxx += gx * gx; gyy += gy * gy; gxy += gx * gy;
                            double p = Pixel(x, y);
                            sum += p; sum2 += p * p;
                        }
                    int n = Block * Block, i = by * Columns + bx;
                    double variance = sum2 / n - (sum / n) * (sum / n);
                    Foreground[i] = variance >= MinimumVariance && gxx + gyy > 0;
                    // the ridges run across the dominant gradient
                    Angles[i] = ((0.5 * Math.Atan2(2 * gxy, gxx - gyy) + Math.PI / 2) % Math.PI + Math.PI) % Math.PI;
                }
        }

        /// <summary>
        /// Only this stub's own layout is read: a "SAFT" tag, the block counts, then one byte per
        /// block with 255 for background. Templates serialized by the real SourceAFIS are rejected,
        /// and this stub's output cannot be read by the library.
        /// </summary>
        public FingerprintTemplate(byte[] serialized)
        {
            using var reader = new BinaryReader(new MemoryStream(serialized));
            if (new string(reader.ReadChars(4)) != "SAFT")
                throw new ArgumentException("This is not a fingerprint template.", nameof(serialized));
            Columns = reader.ReadInt32();
            Rows = reader.ReadInt32();
            Angles = new double[Columns * Rows];
            Foreground = new bool[Columns * Rows];
            for (int i = 0; i < Angles.Length; i++)
            {
                byte value = reader.ReadByte();
                Foreground[i] = value != 255;
                Angles[i] = value * Math.PI / 255;
            }
        }

        public byte[] ToByteArray()
        {
            using var stream = new MemoryStream();
            using var writer = new BinaryWriter(stream);
            writer.Write("SAFT".ToCharArray());
            writer.Write(Columns);
            writer.Write(Rows);
            for (int i = 0; i < Angles.Length; i++)
                writer.Write(Foreground[i] ? (byte)Math.Min(254, (int)Math.Round(Angles[i] * 255 / Math.PI)) : (byte)255);
            writer.Flush();
            return stream.ToArray();
        }
    }

    public class FingerprintMatcher
    {
        private const int MaxShift = 8;
        private const int MinimumOverlap = 24;
        private readonly FingerprintTemplate _probe;

        public FingerprintMatcher(FingerprintTemplate probe) => _probe = probe ?? throw new ArgumentNullException(nameof(probe));

        /// <summary>Similarity score: 0 for unrelated orientation fields, 100 for the same print.</summary>
        public double Match(FingerprintTemplate candidate)
        {
            // Real SourceAFIS scores are open-ended and commonly compared with a threshold near
            // 40. A threshold tuned against this stub's orientation-only score, capped at 100,
            // does not carry over to the library.
            double best = 0;
            for (int dy = -MaxShift; dy <= MaxShift; dy++)
                for (int dx = -MaxShift; dx <= MaxShift; dx++)
                {
                    double agreement = 0;
                    int overlap = 0;
                    for (int y = 0; y < _probe.Rows; y++)
                    {
                        int cy = y + dy;
                        if (cy < 0 || cy >= candidate.Rows)
                            continue;
                        for (int x = 0; x < _probe.Columns; x++)
                        {
                            int cx = x + dx, p = y * _probe.Columns + x, c = cy * candidate.Columns + cx;
                            if (cx < 0 || cx >= candidate.Columns || !_probe.Foreground[p] || !candidate.Foreground[c])
                                continue;
                            agreement += Math.Cos(2 * (_probe.Angles[p] - candidate.Angles[c]));
                            overlap++;
                        }
                    }
                    if (overlap >= MinimumOverlap)
                        best = Math.Max(best, agreement / overlap);
                }
            // chance agreement of two smooth fields sits well above 0; only what is above 0.6 counts
            return Math.Max(0, (best - 0.6) / 0.4) * 100;
        }
    }
}
