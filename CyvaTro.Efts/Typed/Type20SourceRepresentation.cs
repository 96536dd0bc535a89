using System.Drawing;
using System.Globalization;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed
{
    public class Type20SourceRepresentation : Type10Base
    {
        public Type20SourceRepresentation(Type20 type20) : base(type20)
        {
        }

        public string? UDI
        {
            get => Get(3);
            set => Set(3, value, nameof(UDI));
        }

        public string? UTD
        {
            get => Get(5);
            set => Set(5, value, nameof(UTD));
        }

        public new DateTime? Date
        {
            get => GetDate(5);
            set => Set(5, value, nameof(Date));
        }

        /// <summary>
        ///     The Image Compression Algorithm (CGA) field contains the compression algorithm used for encoding the image data.
        /// </summary>
        public ImageCompression CGA
        {
            get
            {
                // A missing field and any unlisted text both read as None.
                return Get(11) switch
                {
                    "NONE" => ImageCompression.None,
                    "WSQ20" => ImageCompression.Wsq20,
                    "JPEGB" => ImageCompression.JpegB,
                    "JPEGL" => ImageCompression.JpegL,
                    "JP2" => ImageCompression.Jp2,
                    "JP2L" => ImageCompression.Jp2L,
                    "PNG" => ImageCompression.Png,
                    _ => ImageCompression.None
                };
            }
            set => Set(11, value.ToEftsString(), nameof(CGA));
        }
        /// <summary>
        ///     The BPX field indicates the bits per pixel (bits/pixel) contained in the Textual Information Field (TXT) or Image
        ///     Data (DAT).
        /// </summary>
        public short BPX
        {
            get => GetShort(12);
            set => Set(12, value, nameof(BPX));
        }

        /// <summary>
        ///     The Color Space (CSP) field defines the colorimetric color space that is related to the pixel values in the
        ///     JPEG data Field (DAT).
        /// </summary>
        public string? CSP
        {
            get => Get(13);
            set => Set(13, value, nameof(CSP));
        }

        /// <summary>
        ///     The horizontal pixel scale (SHPS) field indicates the horizontal pixel scale relative to the units of ($15) SCALE
        ///     UNITS (SLC).
        /// </summary>
        public short SHPS
        {
            // Goes through the integer indexer, which raises no PropertyChanged, unlike SVPS. An
            // empty field reads as 0 and non-numeric text throws.
            get => Convert.ToInt16(this[16]);
            set => this[16] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///     The vertical pixel scale (SVPS) field indicates the vertical pixel scale relative to the units of ($15) SCALE UNITS
        ///     (SLC).
        /// </summary>
        public short SVPS
        {
            get => GetShort(17);
            set => Set(17, value, nameof(SVPS));
        }

        /// <summary>
        ///     The COM field contains comments that are stored as ASCII text. The Extensions tool may be used for embedding
        ///     certain industry standards metadata in the comment field.
        /// </summary>
        public string? COM
        {
            get => Get(20);
            set => Set(20, value, nameof(COM));
        }

        /// <summary>
        ///     Gets the byte array for the image data.
        /// </summary>
        public byte[]? BitmapData => DAT;

        /// <summary>
        /// Hides the base Bitmap with new, so access through a Type10Base reference uses the base
        /// property.
        /// </summary>
        public new Bitmap? Bitmap
        {
            get
            {
                var data = BitmapData;

                return data is null ? null : Bitmaps.GetImage(data);
            }
            set
            {
                // Null clears only the image data. Scale, dimension and compression fields keep
                // their previous values.
                if (value is null)
                {
                    DAT = null;
                    return;
                }

                // The bytes are produced before any field is changed, so a failure here leaves the
                // record as it was.
                var bitmap = Bitmaps.GetByteArray(value);

                //Setup the type 10 properties
                SLC = ScaleUnits.PixelsPerInch;

                //Set the dimensions
                HLL = (short)value.Width;
                // The casts to short cannot hold dimensions above 32767.
                VLL = (short)value.Height;

                // Resolution is truncated, so 299.7 becomes 299, in pixels per inch per SLC above.
                SHPS = (short)value.HorizontalResolution;
                SVPS = (short)value.VerticalResolution;

                // Declares the bytes as 24-bit sRGB JPEG. DAT is assigned last, after its
                // descriptive fields.
                CGA = ImageCompression.JpegB;
                CSP = "SRGB";
                BPX = 24;

                DAT = bitmap;
            }
        }
    }
}
