// Stand-in for Emgu.CV (the .NET wrapper of OpenCV), which no package registry serves with its native part.
// Image<TColor, TDepth> and Mat are managed 8-bit pixel buffers (pinned, so DataPointer is a real address);
// only the members the project calls are here, and they do the real pixel work.
using System;
using System.Drawing;
using Emgu.CV.CvEnum;

namespace Emgu.CV
{
    public interface IColor
    {
        int Dimension { get; }
    }

    public interface IInputArray
    {
        InputArray GetInputArray();
    }

    public interface IOutputArray : IInputArray
    {
        OutputArray GetOutputArray();
    }

    public interface IInputOutputArray : IOutputArray
    {
    }

    /// <summary>A window on a pixel buffer: rows of Width*Channels bytes, Stride apart.</summary>
    public sealed class PixelView
    {
        public PixelView(byte[] data, int offset, int width, int height, int stride, int channels)
        {
            Data = data; Offset = offset; Width = width; Height = height; Stride = stride; Channels = channels;
        }

        public byte[] Data { get; }
        public int Offset { get; }
        public int Width { get; }
        public int Height { get; }
        public int Stride { get; }
        public int Channels { get; }
        public int RowBytes => Width * Channels;

        public int Index(int x, int y, int c = 0) => Offset + y * Stride + x * Channels + c;

        public byte[] ToArray()
        {
            var result = new byte[RowBytes * Height];
            for (int y = 0; y < Height; y++)
                Buffer.BlockCopy(Data, Offset + y * Stride, result, y * RowBytes, RowBytes);
            return result;
        }

        public void Write(byte[] source)
        {
            if (source.Length < RowBytes * Height)
                throw new ArgumentException("The data is smaller than the image.");
            for (int y = 0; y < Height; y++)
                Buffer.BlockCopy(source, y * RowBytes, Data, Offset + y * Stride, RowBytes);
        }
    }

    public sealed class InputArray : IDisposable
    {
        public InputArray(PixelView view) => View = view;

        public PixelView View { get; }

        public Size GetSize() => new Size(View.Width, View.Height);

        /// <summary>
        /// Dispose is empty in this stub, whereas Emgu.CV's InputArray wraps a native object that
        /// Dispose releases.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class OutputArray : IDisposable
    {
        private readonly Func<int, int, int, PixelView> _ensure;

        public OutputArray(Func<int, int, int, PixelView> ensure) => _ensure = ensure;

        /// <summary>Returns the destination's pixels, sized width x height x channels.</summary>
        public PixelView Ensure(int width, int height, int channels) => _ensure(width, height, channels);

        public void Dispose()
        {
        }
    }

    public class Image<TColor, TDepth> : IInputOutputArray, IDisposable
        where TColor : struct, IColor
        where TDepth : new()
    {
        private byte[] _data;
        private int _offset;
        private int _stride;
        private int _width;
        private int _height;
        private Rectangle _roi = Rectangle.Empty;

        public Image(Size size) : this(size.Width, size.Height)
        {
        }

        public Image(int width, int height)
        {
            // Only 8-bit depth is accepted in this stub; Emgu.CV also builds images of other
            // depths, such as float or double.
            if (typeof(TDepth) != typeof(byte))
                throw new NotSupportedException("Only 8-bit images are supported.");
            _width = width;
            _height = height;
            _stride = width * NumberOfChannels;
            _data = GC.AllocateArray<byte>(Math.Max(1, _stride * height), pinned: true);
        }

        private Image(byte[] data, int offset, int width, int height, int stride)
        {
            _data = data; _offset = offset; _width = width; _height = height; _stride = stride;
        }

        internal static Image<TColor, TDepth> FromView(PixelView view)
        {
            var image = new Image<TColor, TDepth>(view.Width, view.Height);
            image.View.Write(ConvertChannels(view.ToArray(), view.Channels, image.NumberOfChannels));
            return image;
        }

        public int NumberOfChannels => default(TColor).Dimension;

        /// <summary>The region operations work on; Rectangle.Empty means the whole image.</summary>
        public Rectangle ROI
        {
            get => _roi;
            set => _roi = value == Rectangle.Empty ? Rectangle.Empty : Rectangle.Intersect(value, new Rectangle(0, 0, _width, _height));
        }

        private Rectangle Region => _roi == Rectangle.Empty ? new Rectangle(0, 0, _width, _height) : _roi;

        internal PixelView View
        {
            get
            {
                var r = Region;
                return new PixelView(_data, _offset + r.Y * _stride + r.X * NumberOfChannels, r.Width, r.Height, _stride, NumberOfChannels);
            }
        }

        public Size Size => Region.Size;

        public int Width => Region.Width;

        public int Height => Region.Height;

        /// <summary>The pixels of the whole image, row after row.</summary>
        public byte[] Bytes
        {
            get => new PixelView(_data, _offset, _width, _height, _stride, NumberOfChannels).ToArray();
            set => new PixelView(_data, _offset, _width, _height, _stride, NumberOfChannels).Write(value);
        }

        /// <summary>A Mat that shares this image's pixels (of its ROI).</summary>
        public Mat Mat => new Mat(View);

        public InputArray GetInputArray() => new InputArray(View);

        public OutputArray GetOutputArray() => new OutputArray((w, h, c) =>
        {
            if (w != Width || h != Height || c != NumberOfChannels)
                throw new ArgumentException("The destination image has another size.");
            return View;
        });

        public Image<TColor, TDepth> Copy() => FromView(View);

        public Image<TColor, TDepth> Copy(Rectangle roi)
        {
            var saved = _roi;
            ROI = roi;
            var copy = Copy();
            _roi = saved;
            return copy;
        }

        public Image<TColor, TDepth> Clone()
        {
            var clone = new Image<TColor, TDepth>(_width, _height) { Bytes = Bytes };
            clone._roi = _roi;
            return clone;
        }

        public Image<TColor, TDepth> CopyBlank() => new Image<TColor, TDepth>(Width, Height);

        /// <summary>A part of this image that shares its pixels.</summary>
        public Image<TColor, TDepth> GetSubRect(Rectangle rect)
        {
            var view = View;
            if (rect.X < 0 || rect.Y < 0 || rect.Right > view.Width || rect.Bottom > view.Height)
                throw new ArgumentOutOfRangeException(nameof(rect));
            return new Image<TColor, TDepth>(_data, view.Index(rect.X, rect.Y), rect.Width, rect.Height, _stride);
        }

        public void CopyTo(Image<TColor, TDepth> destination)
        {
            var source = View;
            var target = destination.GetOutputArray().Ensure(source.Width, source.Height, source.Channels);
            target.Write(source.ToArray());
        }

        public Image<TColor, TDepth> Resize(int width, int height, Inter interpolationType)
        {
            var result = new Image<TColor, TDepth>(width, height);
            Imaging.Resize(View, result.View, interpolationType);
            return result;
        }

        /// <summary>Rotates counter-clockwise by angle degrees around the centre; crop keeps the size.</summary>
        public Image<TColor, TDepth> Rotate(double angle, TColor background, bool crop)
        {
            var source = View;
            double radians = angle * Math.PI / 180, cos = Math.Cos(radians), sin = Math.Sin(radians);
            int width = source.Width, height = source.Height;
            if (!crop)
            {
                width = (int)Math.Round(Math.Abs(source.Width * cos) + Math.Abs(source.Height * sin));
                height = (int)Math.Round(Math.Abs(source.Width * sin) + Math.Abs(source.Height * cos));
            }
            var result = new Image<TColor, TDepth>(width, height);
            Imaging.Rotate(source, result.View, cos, sin, ColorBytes(background));
            return result;
        }

        public void _GammaCorrect(double gamma)
        {
            var lut = new byte[256];
            for (int i = 0; i < 256; i++)
                lut[i] = Imaging.Saturate(Math.Pow(i / 255.0, gamma) * 255.0);
            Imaging.Map(View, View, v => lut[v]);
        }

        public static Image<TColor, TDepth> operator -(double value, Image<TColor, TDepth> image) => image.Apply(v => value - v);

        public static Image<TColor, TDepth> operator +(Image<TColor, TDepth> image, double value) => image.Apply(v => v + value);

        public static Image<TColor, TDepth> operator *(Image<TColor, TDepth> image, double scale) => image.Apply(v => v * scale);

        private Image<TColor, TDepth> Apply(Func<double, double> operation)
        {
            var result = CopyBlank();
            Imaging.Map(View, result.View, v => Imaging.Saturate(operation(v)));
            return result;
        }

        private byte[] ColorBytes(TColor color)
        {
            var values = color switch
            {
                Structure.Gray g => new[] { g.Intensity },
                Structure.Bgr b => new[] { b.Blue, b.Green, b.Red },
                _ => new double[NumberOfChannels]
            };
            return Array.ConvertAll(values, Imaging.Saturate);
        }

        internal static byte[] ConvertChannels(byte[] source, int from, int to)
        {
            if (from == to)
                return source;
            int pixels = source.Length / from;
            var result = new byte[pixels * to];
            for (int i = 0; i < pixels; i++)
            {
                if (to == 1)
                {
                    result[i] = Imaging.Saturate(0.114 * source[i * from] + 0.587 * source[i * from + 1] + 0.299 * source[i * from + 2]);
                }
                else
                {
                    for (int c = 0; c < to; c++)
                        result[i * to + c] = from == 1 ? source[i] : c < from ? source[i * from + c] : (byte)255;
                }
            }
            return result;
        }

        /// <summary>
        /// Dispose does nothing in this stub, leaving the pinned buffer to the garbage collector,
        /// unlike Emgu.CV, where Dispose releases the image's unmanaged resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
