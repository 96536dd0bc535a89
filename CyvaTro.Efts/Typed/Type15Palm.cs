/*
 * Presents a palm image record through typed properties over its numbered text fields, each get
 * parsing stored text and each set formatting it and notifying when the value differs. Segment and
 * quality lists are parsed from, and rebuilt into, multi-item fields 21 and 22. Image bytes are
 * returned by compression type: WSQ data is converted, baseline JPEG is returned as stored, and
 * other types throw.
 */
using System.Drawing;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed
{
    public class Type15Palm : Type10Base
    {
        public Type15Palm(Type15 type15) : base(type15)
        {
        }

        public ImpressionType IMP
        {
            // Accepts a name or number in field 3; anything else, including an absent field,
            // throws InvalidOperationException.
            get => Enum.TryParse(Get(3), out ImpressionType type) ? type : throw new InvalidOperationException("The enumeration was not found");
            set => Set(3, (int)value, nameof(IMP));
        }

        public string? PCD
        {
            get => Get(5);
            set => Set(5, value, nameof(PCD));
        }

        public new DateTime? Date
        {
            // Reads field 5, also exposed as PCD, as an eight-digit year-month-day date; other
            // text yields null.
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
                ImageCompression value;
                // Any text not listed, or an absent field, falls to the default and reports None.
                switch (Get(11))
                {
                    case "NONE":
                        value = ImageCompression.None;
                        break;
                    case "WSQ20":
                        value = ImageCompression.Wsq20;
                        break;
                    case "JPEGB":
                        value = ImageCompression.JpegB;
                        break;
                    case "JPEGL":
                        value = ImageCompression.JpegL;
                        break;
                    case "JP2":
                        value = ImageCompression.Jp2;
                        break;
                    case "JP2L":
                        value = ImageCompression.Jp2L;
                        break;
                    case "PNG":
                        value = ImageCompression.Png;
                        break;
                    default:
                        value = ImageCompression.None;
                        break;
                }

                return value;
            }
            set => Set(11, value.ToEftsString(), nameof(CGA));
        }

        /// <summary>
        ///     The BPX field indicates the bits per pixel (bits/pixel) contained in the Textual Information Field (TXT) or
        ///     Image Data (DAT).
        /// </summary>
        public short BPX
        {
            get => GetShort(12);
            set => Set(12, value, nameof(BPX));
        }

        public FingerPosition FGP
        {
            get => GetFingerPosition(13);
            set => Set(13, value, nameof(FGP));
        }

        public short SHPS
        {
            // GetShort yields 0 for an absent field and throws on non-numeric or out-of-range
            // text.
            get => GetShort(16);
            set => Set(16, value, nameof(SHPS));
        }

        public short SVPS
        {
            get => GetShort(17);
            set => Set(17, value, nameof(SVPS));
        }

        public string? COM
        {
            get => Get(20);
            set => Set(20, value, nameof(COM));
        }

        public FingerprintLocation[]? SEG
        {
            get
            {
                var locations = new List<FingerprintLocation>();

                //Get the field, and if it's available parse the data
                var @field = RecordTextImage.GetField(21);
                if (@field is not null)
                    foreach (var subField in @field)
                    {
                        // After the position, items run left, right, top, bottom and are reordered
                        // for FromLTRB; items 3,0,100,20,220 give X 0, Y 20, width 100, height
                        // 200.
                        var fingerPosition = (FingerPosition)Enum.Parse(typeof(FingerPosition), subField[0]);
                        var left = Convert.ToInt32(subField[1]);
                        var right = Convert.ToInt32(subField[2]);
                        var top = Convert.ToInt32(subField[3]);
                        var bottom = Convert.ToInt32(subField[4]);

                        locations.Add(new()
                        {
                            Position = fingerPosition,
                            Rectangle = Rectangle.FromLTRB(left, top, right, bottom)
                        });
                    }

                // An absent field gives an empty array rather than null.
                return locations.ToArray();
            }
            set
            {
                ArgumentNullException.ThrowIfNull(value);

                // Dropping field 21 first means the written list fully replaces earlier segments;
                // an empty array leaves a new field 21 with no items.
                RecordTextImage.Remove(21);

                var @field = RecordTextImage.AddField(21);
                foreach (var fingerprintLocation in value)
                {
                    var subField = @field.AddSubField();
                    // The position is stored as its numeric enum value, which Enum.Parse in the
                    // getter accepts when reading it back.
                    subField[0] = ((int)fingerprintLocation.Position).ToString("D");
                    subField[1] = fingerprintLocation.Rectangle.Left.ToString();
                    subField[2] = fingerprintLocation.Rectangle.Right.ToString();
                    subField[3] = fingerprintLocation.Rectangle.Top.ToString();
                    subField[4] = fingerprintLocation.Rectangle.Bottom.ToString();
                }

                OnPropertyChanged(nameof(SEG));
            }
        }

        public FingerprintQuality[]? IQM
        {
            get
            {
                var qualities = new List<FingerprintQuality>();

                //Get the field, and if it's available parse the data
                var @field = RecordTextImage.GetField(22);
                if (@field is not null)
                    foreach (var subField in @field)
                    {
                        var fingerPosition = (FingerPosition)Enum.Parse(typeof(FingerPosition), subField[0]);
                        // The score is parsed by name or number; text matching neither throws.
                        var value = (NfiqQualityScore)Enum.Parse(typeof(NfiqQualityScore), subField[1]);

                        qualities.Add(new()
                        {
                            Position = fingerPosition,
                            Quality = value
                        });
                    }

                return qualities.ToArray();
            }
            set
            {
                ArgumentNullException.ThrowIfNull(value);
                RecordTextImage.Remove(22);

                var @field = RecordTextImage.AddField(22);
                foreach (var fingerprintQuality in value)
                    if (fingerprintQuality.Quality.HasValue)
                    {
                        var subField = @field.AddSubField();
                        subField[0] = fingerprintQuality.Position.ToString("D");
                        // Format D stores the score as its numeric value.
                        subField[1] = $"{fingerprintQuality.Quality:D}";
                    }

                OnPropertyChanged(nameof(IQM));
            }
        }

        public new byte[] GetBitmapData()
        {
            // With no image data an empty array is returned before CGA is read.
            if (DAT is null) return Array.Empty<byte>();

            // Only WSQ and baseline JPEG are handled: WSQ is decoded to bitmap bytes, JPEG is
            // passed through, and a type such as PNG throws.
            return CGA switch
            {
                ImageCompression.Wsq20 => EftsFile.WsqConverter.ConvertFromWsqToBmp(DAT),
                ImageCompression.JpegB => DAT,
                _ => throw new InvalidOperationException("The image compression type for this palm isn't supported")
            };
        }

        public new byte[] GetRawData()
        {
            if (DAT is null) return Array.Empty<byte>();

            // For baseline JPEG the stored bytes come back unchanged, so callers get JPEG data
            // rather than decoded pixels.
            return CGA switch
            {
                ImageCompression.Wsq20 => EftsFile.WsqConverter.ConvertFromWsqToRaw(DAT),
                ImageCompression.JpegB => DAT,
                _ => throw new InvalidOperationException("The image compression type for this palm isn't supported")
            };
        }
    }
}
