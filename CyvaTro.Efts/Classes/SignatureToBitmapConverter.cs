using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using CyvaTro.NBIS;
using CyvaTro.Efts.Abstract;

namespace CyvaTro.Efts.Classes
{
	/// <summary>
	/// Used to convert bitmaps and vector data to bitmaps.
	/// </summary>
	internal class SignatureToBitmapConverter : ISignatureToBitmapConverter
	{
		private const int BinarizationThreshold = 180;

		private const int byteLength = 8;

		private const byte Empty = 0;

		/// <summary>
		/// Converts Raw, 1 bit per pixel data to a Grayscale Bitmap.
		/// </summary>
		/// <param name="raw">Raw image data as one bit per pixel.</param>
		/// <param name="size">Size of the image.</param>
		public Bitmap ConvertFromRawToBmp(byte[] raw, Size size)
		{
			// BW Signatures are a packed bitmap where each Byte contains 8 pixels of data.
			// Use pad to make the row an multiple of 8.
			var pad = (size.Width + (byteLength - 1)) / byteLength * byteLength;
			// The buffer holds pad bytes per row, one byte per pixel. For example, Width 13 gives
			// pad 16, so each row ends with 3 filler pixels.
			var pixels = new byte[pad * size.Height];

			//   7   6   5   4   3   2   1   0
			// 128  64  32  16   8   4   2   1
			var pixel = 0;
			// Bits are read most significant first, so bit 7 of the first byte is the leftmost
			// pixel of the first row.
			var bit = byteLength - 1;
			var bytePosition = 0;
			// The first byte is read before the loop, so an empty raw array throws here.
			var b = raw[bytePosition];
			for (var row = 0; row < size.Height; row++)
			{
				for (var column = 0; column < pad; column++)
				{
					// Only real pixels consume bits. The bit counter is not reset at a row start,
					// so the input rows are packed back to back with no per-row byte alignment.
					if (column < size.Width)
					{
						// Only white if bit is 0x00.
						if (IsBitSet(b, bit))
						{
							pixels[pixel++] = 0;
						}
						else
						{
							pixels[pixel++] = 255;
						}

						bit--;
						if (bit < 0)
						{
							bit = byteLength - 1;
							bytePosition++;
							// Past the end of raw, b keeps its last byte, so any remaining pixels
							// reuse its bits instead of indexing out of range.
							if (bytePosition < raw.Length)
								b = raw[bytePosition];
						}
					}
					else
					{
						// Filler columns get mid-gray 127, so they stay distinct from black 0 and
						// white 255.
						pixels[pixel++] = 127; // between could be useful for debugging.
					}
				}
			}

			return Bitmaps.GetGrayscaleBitmapFromRawData(pixels, size);
		}

		private static bool IsBitSet(byte b, int pos)
		{
			// The shift binds tighter than &, so this masks the single bit at pos (0 to 7).
			return (b & 1 << pos) != 0;
		}

		public byte[] ConvertFromBmpToOneBitRaw(Bitmap bitmap)
		{
			var grayscale = bitmap.GetGrayscaleBitmapFromColorBitmap();
			// The Otsu threshold is taken from the grayscale image; gray values below it become
			// black bits.
			var threshold = grayscale.GetOtsuThreshold();

			var raw = grayscale.GetGrayscaleRawFromBitmap();
			var format = grayscale.PixelFormat;

			// Writing WSQs expect Grayscale 8bbp data.
			if (format == PixelFormat.Format1bppIndexed)
			{
				// 1bpp input is returned exactly as GetGrayscaleRawFromBitmap produced it, without
				// repacking.
				return raw;
			}

			// Writing EFTS expects
			var rowWidth = (grayscale.Width + 3) / 4 * 4;
			// Input rows are read with a 4-byte stride, output rows are rounded up to whole bytes.
			// For example, width 10 gives rowWidth 12 and paddedWidth 16: columns 0 to 11 come
			// from raw, 12 to 15 are forced white, and each row is 2 bytes.
			var paddedWidth = (grayscale.Width + 7) / 8 * 8;
			var newRaw = new byte[paddedWidth / 8 * grayscale.Height];

			var i = 0;
			var j = 0;

			for (var row = 0; row < grayscale.Height; row++)
			{
				var pos = byteLength - 1;
				// Every row starts a fresh byte, so output rows are byte aligned.
				var b = Empty;

				for (var w = 0; w < paddedWidth; w++)
				{
					if (w >= rowWidth)
					{
						// Everywhere that isn't the picture, so the non-standard padded bits.
						// All bits need to be FALSE or white pixels.
						b = (byte)(b & ~(1 << pos));
					}
					else
					{
						// One Bit per Pixel - Dark pixels (raw value is below the threshold) = TRUE or black.
						// Set b bit at position pos... 
						if (raw[i++] < threshold)
							b = Set(b, pos);
					}

					pos--;
					// paddedWidth is a multiple of 8, so the last byte of each row is always
					// flushed here and no partial byte carries into the next row.
					if (pos < 0)
					{
						newRaw[j++] = b; // write byte of records 0
						b = Empty;
						pos = byteLength - 1;
					}
				}
			}

			return newRaw;
		}
		/// <summary>
		/// Same packing as the bitmap overload, but for 8-bit gray input with rows padded to
		/// multiples of 4, using the fixed BinarizationThreshold instead of Otsu.
		/// </summary>
		public byte[] ConvertFromBmpToOneBitRaw(byte[] raw, Size size)
		{

			// Rows of an image are padded to multiples of 4.
			var rowWidth = (size.Width + 3) / 4 * 4;
			var paddedWidth = (size.Width + 7) / 8 * 8;
			var newRaw = new byte[paddedWidth / 8 * size.Height];

			var i = 0;
			var j = 0;
			for (var row = 0; row < size.Height; row++)
			{
				var pos = byteLength - 1;
				var b = Empty;

				for (var w = 0; w < paddedWidth; w++)
				{
					if (w >= rowWidth)
					{
						// Everywhere that isn't the picture, so the non-standard padded bits.
						// All bits need to be FALSE or white pixels.
						b = (byte)(b & ~(1 << pos));
					}
					else
					{
						// One Bit per Pixel - Dark pixels (raw value is below the threshold) = TRUE or black.
						// Set b bit at position pos... 
						if (raw[i++] < BinarizationThreshold)
							b = Set(b, pos);
					}

					pos--;
					if (pos < 0)
					{
						newRaw[j++] = b; // write byte of records 0
						b = Empty;
						pos = byteLength - 1;
					}
				}
			}

			return newRaw;
		}

		public static byte Set(byte value, int bit)
		{
			return (byte)(value | (1 << bit));
		}

		/// <summary>
		/// Converts a collection of coordinates to a Bitmap.
		/// </summary>
		/// <param name="pixels"></param>
		/// <param name="scaling">1 = 1950 pixels wide. 0.5 is about 600 DPI (just under). 0.25 is 200 DPI.</param>
		/// <param name="penWidth">3 at 1950 pixels wide, or 0.25 scaling, compared to 9 at 1950 pixels wide (full scaling).</param>
		public Bitmap ConvertFromVectorToBmp(byte[] pixels, float scaling, int penWidth)
		{
			// Each point is 5 bytes: big-endian 16-bit x, big-endian 16-bit y, then a flag byte.
			const int bufferPixels = 50;
			const int flagPenUp = 0x0;
			const int flagPenDown = 0xFF;

			// Input whose length is not a whole number of points gives null. An empty array passes
			// this check, and Min below throws on the empty list.
			if (pixels.Length / 5 * 5 != pixels.Length)
			{
				return null;
			}

			var xCoordinates = new List<int>();
			var yCoordinates = new List<int>();

			for (var i = 0; i < pixels.Length; i += 5)
			{
				var x = pixels[i] * 256 + pixels[i + 1];
				var y = pixels[i + 2] * 256 + pixels[i + 3];

				xCoordinates.Add(x);
				yCoordinates.Add(y);
			}

			var minx = xCoordinates.Min();
			var maxx = xCoordinates.Max();
			var miny = yCoordinates.Min();
			var maxy = yCoordinates.Max();


			// The bounding box plus 50 units on each side is scaled down to the bitmap size. For
			// example, x from 100 to 1100 gives width 1100, or 550 at scaling 0.5.
			var rectHeight = (maxy - miny + (bufferPixels * 2));
			var rectWidth = (maxx - minx + (bufferPixels * 2));
			var size = new Size(rectWidth, rectHeight);
			size.Width = (int)(size.Width * scaling);
			size.Height = (int)(size.Height * scaling);
			// And minus the bufferPixels
			minx -= bufferPixels;
			// Shifting by the buffer places the smallest coordinate 50 units in from the edge.
			miny -= bufferPixels;


			var bitmap = new Bitmap(size.Width, size.Height);

			Pen? pen = null;

			try
			{
				pen = new Pen(Color.Black);
				pen.Width = penWidth;
				using (var graphics = Graphics.FromImage(bitmap))
				{
					graphics.SmoothingMode = SmoothingMode.HighQuality;
					graphics.FillRectangle(Brushes.White, 0, 0, size.Width, size.Height);
					var points = new List<Point>();
					for (var i = 0; i < pixels.Length; i += 5)
					{
						var x = pixels[i] * 256 + pixels[i + 1];
						var y = pixels[i + 2] * 256 + pixels[i + 3];
						var flag = pixels[i + 4];

						x = x - minx;
						y = y - miny;

						// y is flipped, so larger input y values are drawn higher in the image.
						points.Add(new Point((int)(x * scaling), (int)(size.Height - y * scaling)));

						// Only flags 0x00 and 0xFF end a stroke. Other flag values keep adding
						// points, and points after the last flagged one are never drawn.
						switch (flag)
						{
							case flagPenUp:
							case flagPenDown:
								// DrawBeziers needs 3n+1 points, so the last point is repeated to
								// fill the set. For example, 5 points get 2 copies to make 7.
								while (points.Count % 3 != 1)
								{
									points.Add(new Point((int)(x * scaling), (int)(size.Height - y * scaling)));
								}

								graphics.DrawBeziers(pen, points.ToArray());
								points.Clear();
								break;
						}
					}
				}
			}
			finally
			{
				// The pen is released even if drawing throws. The caller owns the returned bitmap.
				if (pen != null)
					pen.Dispose();
			}

			return bitmap;
		}

		/// <summary>
		/// This always returns null.
		/// </summary>
		public Bitmap ConvertFromFaxToBmp(byte[] pixels)
		{
			// Handled by WsqConverter.ConvertFromWsqToBitmap
			// Keeping to not be confused with Faxed Signatures.
			return null;
		}
	}
}
