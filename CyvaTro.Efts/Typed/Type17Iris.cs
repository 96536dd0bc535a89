/*
 * Exposes an iris image record's impression type, date, compression, bit depth and position fields
 * as typed properties. IMP and CGA write straight through the field indexer and so raise no change
 * notice, while the others go through Set, which notifies only when the stored text changes.
 */
using System.Drawing;
using System.Globalization;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed
{
    public class Type17Iris : Type10Base
    {
        public Type17Iris(Type17 type17) : base(type17)
        {
        }

        public ImpressionType IMP
        {
            // Enum.TryParse accepts a name or number in field 3; other text, or an absent field,
            // throws.
            get => Enum.TryParse(this[3], out ImpressionType type)
                ? type
                : throw new InvalidOperationException("The enumeration was not found");
            // Stores the numeric enum value as invariant text without raising PropertyChanged.
            set => this[3] = ((int)value).ToString(CultureInfo.InvariantCulture);
        }

        public string? ICD
        {
            get => Get(5);
            set => Set(5, value, nameof(ICD));
        }

        public new DateTime? Date
        {
            // Reads field 5, the field ICD also exposes, as an eight-digit year-month-day date;
            // other text gives null.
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
                // Unknown or absent compression text yields None instead of throwing.
                return this[11] switch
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
            set => this[11] = value.ToEftsString();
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
        public FingerPosition FGP
        {
            get => GetFingerPosition(13);
            // Set stores the position's text form and notifies only when it differs from the
            // current field.
            set => Set(13, value, nameof(FGP));
        }
    }
}
