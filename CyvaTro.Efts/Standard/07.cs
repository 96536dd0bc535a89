/*
 * Manages Type07 fingerprint records the same way the Type04 collection does. Each record is found
 * by its FGP position, read through a Typed.Type07Fingerprint wrapper, and written from WSQ data,
 * raw pixels or an image file. Bitmap input goes through the grayscale conversion of
 * Type04Occurrence, so both record kinds turn a BMP into WSQ the same way.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using System.Linq;

namespace CyvaTro.Efts.Standard
{
    public class Type07 : RecordFingerprint
    {
        public override RecordType RecordType => RecordType.FingerprintsType7;
    }

    public class Type07Occurrence : Occurrence<Type07>
    {
        /// <summary>
        /// A null position yields null; otherwise the first record with a matching FGP is returned,
        /// so a later duplicate for the same finger is never reached here.
        /// </summary>
        public Type07 this[FingerPosition? position]
        {
            get
            {
                if (position == null)
                {
                    return null;
                }

                return this.FirstOrDefault(x => ((Type07)x).FGP == position) as Type07;
            }
        }

        public bool Exists(FingerPosition position)
        {
            return this[position] != null;
        }

        /// <summary>
        /// These getters build a new wrapper on each call through GetFingerprintRecord and pass
        /// null through when the finger has no record.
        /// </summary>
        public byte[] GetBitmapData(FingerPosition? position)
        {
            return GetFingerprintRecord(position)?.BitmapData;
        }

        public byte[] GetRawImageData(FingerPosition? position)
        {
            return GetFingerprintRecord(position)?.RawImageData;
        }

        public System.Drawing.Size? GetImageSize(FingerPosition? position)
        {
            return GetFingerprintRecord(position)?.ImageSize;
        }

        public int? GetImageResolution(FingerPosition? position)
        {
            return GetFingerprintRecord(position)?.Resolution;
        }

        public CyvaTro.Efts.Typed.Type07Fingerprint GetFingerprintRecord(FingerPosition? position)
        {
            Type07 record = this[position];
            if (record == null)
            {
                return null;
            }

            return new Typed.Type07Fingerprint(record);
        }

        public System.Drawing.Bitmap GetBitmap(FingerPosition? position)
        {
            Type07 record = this[position];
            if (record == null)
            {
                return null;
            }

            Typed.Type07Fingerprint fingerprint = new (record);
            return fingerprint.Bitmap;
        }

        public void SetFingerprint(FingerPosition? position, byte[] rawData, System.Drawing.Size size)
        {
            // Encodes raw pixels to WSQ with the same fixed arguments used for BMP import, then
            // stores them through SetFingerprintWsq.
            byte[] wsqData = EftsFile.WsqConverter.ConvertFromRawToWsq(rawData, size, 500, 8, false);
            SetFingerprintWsq(position, wsqData, size);
        }

        public void SetFingerprintWsq(FingerPosition? position, byte[] wsqData, System.Drawing.Size size)
        {
            if (position == null)
            {
                return;
            }

            // Null data removes the finger's record; a null position has already returned, so
            // nothing is removed or added for it.
            if (wsqData == null)
            {
                Remove(position);
                return;
            }

            // Reuses the record already holding this position or adds one; the wrapper's setters
            // fill all seven fields and the wrapper itself is not kept.
            Type07 record = this[position] ?? AddRecord();
            Typed.Type07Fingerprint fingerprint = new (record)
            {
                IMP = ImpressionTypes.DetermineImpressionType((FingerPosition)position, true),
                FGP = (FingerPosition)position,
                HLL = (ushort)size.Width,
                VLL = (ushort)size.Height,
                GCA = 1,
                ISR = ScanningResolution.Minimum,
                DAT = wsqData
            };
        }

        public Type07 ImportImage(FingerPosition position, string fileName)
        {
            // Returns null without adding a record when the extension is neither ".wsq" nor
            // ".bmp"; otherwise a new record is always added, even for a finger already present.
            ImageInfo imageInfo = ReadInputFile(fileName);
            if (imageInfo == null)
            {
                return null;
            }

            Type07 record = AddRecord();
            if (record != null)
            {
                Typed.Type07Fingerprint fingerprint = new (record);
                fingerprint.IMP = ImpressionTypes.DetermineImpressionType(position, true);
                fingerprint.FGP = position;
                fingerprint.HLL = (ushort)imageInfo.Size.Width;
                fingerprint.VLL = (ushort)imageInfo.Size.Height;
                fingerprint.ISR = ScanningResolution.Minimum;
                fingerprint.GCA = 1;
                fingerprint.DAT = imageInfo.Data;
            }

            return record;
        }

        private static ImageInfo ReadInputFile(string fileName)
        {
            byte[] data = System.IO.File.ReadAllBytes(fileName);
            string extension = System.IO.Path.GetExtension(fileName);

            switch (extension)
            {
                case ".wsq":
                    // WSQ input is stored unchanged, with its size taken from the WSQ data by the
                    // converter.
                    System.Drawing.Size size = EftsFile.WsqConverter.GetSizeFromWsq(data);
                    return new ImageInfo()
                    {
                        Data = data,
                        Size = size
                    };

                case ".bmp":
                    using (System.IO.MemoryStream memoryStream = new(data))
                    {
                        System.Drawing.Bitmap bitmap = new (memoryStream);
                        System.Drawing.Size bitmapSize = new (bitmap.Width, bitmap.Height);
                        return new ImageInfo()
                        {
                            Data = EftsFile.WsqConverter.ConvertFromRawToWsq(Type04Occurrence.GetGrayscaleBytes(bitmap), bitmapSize, 500, 8, false),
                            Size = bitmapSize
                        };
                    }

                default:
                    return null;
            }
        }

        public void Remove(FingerPosition? position)
        {
            // Does nothing when no record carries the position.
            Type07 record = this[position];
            if (record != null)
            {
                Remove(record);
            }
        }
    }
}
