/*
 * Presents a fingerprint image record through typed properties over its numbered text fields,
 * parsing enums, numbers and dates on each get and formatting them on each set. Segment and
 * quality lists are rebuilt from their multi-item fields on every read and replace those fields
 * whole on every write. Image reads decode the stored data from WSQ, and assigning a Bitmap fills
 * the size, resolution, compression and bit depth fields before storing the encoded result.
 */
using System.Drawing;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed
{
    public class Type14Fingerprint : Type10Base
    {
        public Type14Fingerprint(Type14 type14) : base(type14)
        {
        }

        public ImpressionType IMP
        {
            // Enum.TryParse accepts the name or the numeric text in field 3; anything else, an
            // absent field included, throws instead of giving a default.
            get => Enum.TryParse(Get(3), out ImpressionType type) ? type : throw new InvalidOperationException("The enumeration was not found");
            set => Set(3, (int)value, nameof(IMP));
        }

        public string? FCD
        {
            get => Get(5);
            set => Set(5, value, nameof(FCD));
        }

        public new DateTime? Date
        {
            // Reads field 5, the same field FCD exposes, as an eight-digit year-month-day date;
            // any other text yields null.
            get => GetDate(5);
            set => Set(5, value, nameof(Date));
        }

        public ImageCompression CGA
        {
            // Unknown or absent compression text maps to None, so this getter does not throw.
            get => Get(11) switch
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
            set => Set(11, value.ToEftsString(), nameof(CGA));
        }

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
                        // After the position, each item holds left, right, top, bottom; FromLTRB
                        // takes top before right, hence the reordering. Items 2,10,40,5,60 give X
                        // 10, Y 5, width 30, height 55. Malformed items make Enum.Parse or
                        // Convert.ToInt32 throw.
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

                // An absent field gives an empty array, not null.
                return locations.ToArray();
            }
            set
            {
                ArgumentNullException.ThrowIfNull(value);

                // Removing field 21 first stops old segments mixing with the new list before each
                // location is added as one item.
                RecordTextImage.Remove(21);

                var @field = RecordTextImage.AddField(21);
                foreach (var fingerprintLocation in value)
                {
                    var subField = @field.AddSubField();
                    subField[0] = fingerprintLocation.Position.ToEfts();
                    subField[1] = $"{fingerprintLocation.Rectangle.Left}";
                    subField[2] = $"{fingerprintLocation.Rectangle.Right}";
                    subField[3] = $"{fingerprintLocation.Rectangle.Top}";
                    subField[4] = $"{fingerprintLocation.Rectangle.Bottom}";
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
                        subField[0] = fingerprintQuality.Position.ToEfts();
                        // Format D writes the score's numeric enum value, which Enum.Parse in the
                        // getter reads back.
                        subField[1] = $"{fingerprintQuality.Quality:D}";
                    }

                OnPropertyChanged(nameof(IQM));
            }
        }

        public byte[]? BitmapData
        {
            get
            {
                // DAT is decoded as WSQ without consulting CGA; with no image data an empty array
                // is returned.
                if (DAT is not null) return EftsFile.WsqConverter.ConvertFromWsqToBmp(DAT);
                return Array.Empty<byte>();
            }
        }

        public byte[]? RawImageData
        {
            get
            {
                if (DAT is not null) return EftsFile.WsqConverter.ConvertFromWsqToRaw(DAT);
                return Array.Empty<byte>();
            }
        }

        public new Bitmap? Bitmap
        {
            get
            {
                if (DAT is null) return null;
                return Bitmaps.GetImage(EftsFile.WsqConverter.ConvertFromWsqToBmp(DAT));
            }
            set
            {
                // A null image clears DAT only; size, resolution and compression fields keep their
                // earlier values.
                if (value is null)
                {
                    DAT = null;
                    return;
                }

                var bitmap = Bitmaps.GetByteArray(value);

                // Resolutions that round to 500 or 1000 are kept; any other, such as 300, is
                // recorded as 500.
                if (Math.Round(value.HorizontalResolution) != 500 && Math.Round(value.HorizontalResolution) != 1000)
                    THPS = 500;
                else
                    THPS = (short)value.HorizontalResolution;

                if (Math.Round(value.VerticalResolution) != 500 && Math.Round(value.VerticalResolution) != 1000)
                    TVPS = 500;
                else
                    TVPS = (short)value.VerticalResolution;

                // Header fields are written before DAT: pixels per inch, the bitmap's width and
                // height, WSQ compression and 8 bits per pixel.
                SLC = ScaleUnits.PixelsPerInch;

                HLL = (short)value.Width;
                VLL = (short)value.Height;
                CGA = ImageCompression.Wsq20;
                BPX = 8;
                DAT = EftsFile.WsqConverter.ConvertFromRawToWsq(bitmap, new(value.Width, value.Height), 500, 8, false);
            }
        }
    }
}
