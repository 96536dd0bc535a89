/*
 * Reads and writes photograph records stored as tagged text with a binary image in field 999.
 * RecordTextImage takes the record length from field 1 and parses only that many bytes. It reads
 * text fields split by GS, then takes everything after the image field's colon as image data.
 * Type10Occurrence makes photographs from image files or an Image, compresses them by the chosen
 * mode, fills size, resolution and source metadata, and picks out the frontal face photo.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using System;
using System.Drawing;
using System.Linq;

namespace CyvaTro.Efts.Standard
{
    public abstract class RecordTextImage : RecordText
    {
        private const int T10_IDC = 2; // Image Designation Character (based on record order)
        private const int T10_DAT = 999; // Image data

        public override void Initialize(EftsFile eftsFile)
        {
            base.Initialize(eftsFile);
            // The image field is created with the record because DAT casts GetField(999) and uses
            // the result directly.
            Add(T10_IDC, new FieldIDC(eftsFile, this, T10_IDC));
            Add(T10_DAT, new FieldImage(this, T10_DAT));
        }

        private FieldImage FieldImage => GetField(T10_DAT) as FieldImage;

        public byte[] DAT 
        { 
            get => this.FieldImage.ImageData;
            set => this.FieldImage.ImageData = value;
        }

        public override void Deserialize(byte[] data, ref int fsIndex)
        {
            // Length covers the whole record; with length 200 at fsIndex 50, the 199 bytes from 50
            // to 248 are parsed and fsIndex moves to 250.
            int length = GetLength(data, fsIndex);
            if (length < 1 || length - 1 > data.Length - fsIndex)
            {
                throw new InvalidOperationException("The record length doesn't match the available data.");
            }

            Deserialize(data.GetData(fsIndex, length - 1));
            fsIndex += length;
        }
        
        private static int GetLength(byte[] data, int index)
        {
            // index is a copy, so the caller's position is unchanged; a first field other than
            // number 1 stops parsing with an exception.
            FieldInfo fieldInfo = data.GetData(Constants.GS, ref index).GetFieldInfo();
            int length = fieldInfo.Data.GetInteger();
            if (fieldInfo.FieldNumber != 1)
            {
                throw new InvalidOperationException("The first field number should be 1.");
            }

            return length;
        }

        private void Deserialize(byte[] data)
        {
            int startIndex = 0;
            while (true)
            {
                if (startIndex >= data.Length)
                {
                    break;
                }

                FieldInfo fieldInfo = data.GetFieldInfo(startIndex);
                if (fieldInfo == null)
                {
                    break;
                }

                if (fieldInfo.RecordType != this.RecordType)
                {
                    throw new InvalidOperationException("The record type didn't match the field information");
                }

                Field field = AddField(fieldInfo.FieldNumber);

                // Image bytes run to the end of the record and are taken whole instead of split at
                // GS, so separator bytes inside the image are kept; nothing after the image field
                // is read.
                if (field is FieldImage fieldImage)
                {
                    // Start after the first occurance of 0x3A (":") 
                    startIndex = data.GetFirstOccurrence(Constants.Colon, startIndex) + 1;
                    fieldImage.ImageData = data.GetData(startIndex, data.Length - startIndex);
                    return;
                }

                // Text fields are read again up to the next GS, which also moves startIndex past
                // the separator for the next round.
                fieldInfo = data.GetData(Constants.GS, ref startIndex).GetFieldInfo();
                field.Deserialize(fieldInfo.Data);
            }
        }
    }

    public class Type10 : RecordTextImage
    {
        public override RecordType RecordType => RecordType.Photograph;
        public override int Order => 0;
    }

    public class Type10Occurrence : Occurrence<Type10>
    {
        public Type10 this[int index]
        {
            get => base[index] as Type10;
        }

        public Type10 AddImage(string fileName, PhotoCompression compression)
        {
            // The source image's size and horizontal resolution become the new record's metadata.
            Image originalImage = Image.FromFile(fileName);
            byte[] dat = CompressImage(originalImage, compression);
        
            Type10 record = AddRecord();
            Typed.Type10Photograph photograph = new (record);
            AddRecord(photograph, originalImage.Size, originalImage.HorizontalResolution, compression, dat);
            return record;
        }

        public Image FrontalImage
        {
            get => this.FrontalRecord?.Image;
            set
            {
                // Writes are ignored on a read-only file; otherwise the frontal photo is replaced
                // or a new record is added, always stored with Baseless compression.
                if (this.EftsFile.IsReadOnly)
                {
                    return;
                }

                Typed.Type10Photograph photograph = this.FrontalRecord ?? new Typed.Type10Photograph(AddRecord());
                photograph.IMT = FaceImageType.Face;
                byte[] dat = CompressImage(value, PhotoCompression.Baseless);
                AddRecord(photograph, value.Size, value.HorizontalResolution, PhotoCompression.Baseless, dat);
            }
        }

        /// <summary>
        /// Only fills fields of an existing photograph and adds nothing to the collection; SRC is
        /// null when EftsFile.Transaction is null.
        /// </summary>
        public void AddRecord(Typed.Type10Photograph photograph, System.Drawing.Size imageSize, float resolution, PhotoCompression compression, byte[] dat)
        {
            photograph.Date = DateTime.Today;
            photograph.CGA = compression;
            photograph.SRC = this.EftsFile.Transaction?.ORI;
            photograph.CSP = PhotoColorSpace.SRGB;
            photograph.SLC = ScaleUnits.PixelsPerInch;
            photograph.HLL = (short)imageSize.Width;
            photograph.VLL = (short)imageSize.Height;
            // Resolution is cast to short, dropping the fraction: 299.9 becomes 299 for both
            // directions.
            photograph.THPS = (short)resolution;
            photograph.TVPS = (short)resolution;
            photograph.DAT = dat;
        }

        public Typed.Type10Photograph FrontalRecord
        {
            get
            {
                foreach (Type10 record in this.OfType<Type10>())
                {
                    Typed.Type10Photograph photograph = new (record);
                    // A face photo counts as frontal when its POS is empty or "F"; the first such
                    // record in collection order is returned.
                    if (photograph.IMT == FaceImageType.Face)
                    {
                        if (string.IsNullOrEmpty(photograph.POS))
                        {
                            return photograph;
                        }
                        else if(photograph.POS == "F")
                        {
                            return photograph;
                        }
                    }
                }

                return null;
            }
        }

        private static byte[] CompressImage(Image image, PhotoCompression compression)
        {
            // None keeps the plain image bytes, Baseless and Lossless pass 90 and 100 to
            // CompressJpeg, and any other value throws ArgumentOutOfRangeException.
            return compression switch
            {
                PhotoCompression.None => Bitmaps.GetByteArray(image),
                PhotoCompression.Baseless => Bitmaps.CompressJpeg(image, 90),
                PhotoCompression.Lossless => Bitmaps.CompressJpeg(image, 100),
                _ => throw new ArgumentOutOfRangeException(nameof(compression))
            };
        }
    }
}
