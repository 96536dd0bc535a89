/*
 * Handles binary signature records with a fixed header after the base binary fields. The header
 * holds one byte each for signature type, compression and resolution, then two 16-bit line
 * lengths, with image data from byte 12 on. Type08Occurrence finds records by signature type and
 * writes new or replacing signatures from raw bytes or a bitmap, removing the record when given
 * null.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Enums;
using System;
using System.Drawing;
using System.Linq;

namespace CyvaTro.Efts.Standard
{
    public abstract class RecordSignature : RecordBinary
    {
        private const int T8_SIG = 3; // Signature type (2:1)
        private const int T8_SRT = 4; // Signature quantization
        private const int T8_ISR = 5; // Signature resolution(0)
        private const int T8_HLL = 6; // Horizontal line Length(0)
        private const int T8_VLL = 7; // Vertical line length(0)

        internal override int DataLength => 12;

        public SignatureType SIG
        {
            get
            {
                // A missing or unparsable value reads as Subject; Enum.TryParse also accepts the
                // numeric text the setter writes.
                return System.Enum.TryParse(this[T8_SIG, 0, 0], out SignatureType result) ? result : SignatureType.Subject;
            }

            set
            {
                this[T8_SIG, 0, 0] = ((int)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override int Order => (int)this.SIG;

        protected override void Deserialize(byte[] data)
        {
            base.Deserialize(data);
            // Byte 5 holds the type, 6 the compression and 7 the resolution; bytes 8 to 9 and 10
            // to 11 hold horizontal and vertical line length, and everything from offset 12, the
            // DataLength, is image data.
            this[T8_SIG, 0, 0] = $"{data[5]}";
            this[T8_SRT, 0, 0] = $"{data[6]}";
            this[T8_ISR, 0, 0] = $"{data[7]}";
            this[T8_HLL, 0, 0] = $"{data.GetUInt16(8)}";
            this[T8_VLL, 0, 0] = $"{data.GetUInt16(10)}";
            DAT = data.GetData(12, data.Length - 12);
        }

        public override void Serialize(System.Collections.Generic.List<byte> data)
        {
            // Writes the header values in the same order and widths that Deserialize reads them.
            base.Serialize(data);
            data.AddByte(this[T8_SIG, 0, 0]);
            data.AddByte(this[T8_SRT, 0, 0]);
            data.AddByte(this[T8_ISR, 0, 0]);
            data.AddUInt16(this[T8_HLL, 0, 0]);
            data.AddUInt16(this[T8_VLL, 0, 0]);
            data.AddByteArray(DAT);
        }
    }

    public class Type08 : RecordSignature
    {
        public override RecordType RecordType => RecordType.Signature;
    }

    public class Type08Occurrence : Occurrence<Type08>
    {
        public Type08 this[int index]
        {
            get => base[index] as Type08;
        }

        public Type08 this[SignatureType? signatureType]
        {
            get
            {
                if(signatureType == null)
                {
                    return null;
                }

                // Returns the first record of that type; a null type returns null.
                return this.FirstOrDefault(x => ((Type08)x).SIG == signatureType) as Type08;
            }
        }

        public bool Exists(SignatureType signatureType)
        {
            return this[signatureType] != null;
        }

        public void Set(
            SignatureType signatureType, 
            SignatureCompression signatureCompression,
            byte[] signatureData, 
            System.Drawing.Size? size = null)
        {
            if (signatureData == null)
            {
                Remove(signatureType);
                return;
            }

            Typed.Type08Signature signature = new (this[signatureType] ?? AddRecord())
            {
                SIG = signatureType,
                ISR = ScanningResolution.Minimum,
                SRT = signatureCompression
            };

            // Uncompressed data is converted from BMP bytes to one-bit raw and needs a size, since
            // casting a null size throws InvalidOperationException; other compressions store the
            // bytes as given.
            signature.DAT = signatureCompression == SignatureCompression.Uncompressed ?
                EftsFile.SignatureConverter.ConvertFromBmpToOneBitRaw(signatureData, (System.Drawing.Size)size) : 
                signatureData;

            // Make multiple of 8 (bit will not pad with 0's)
            signature.HLL = (ushort)(((size?.Width ?? 0) + 7) / 8 * 8);
            // The width above is rounded up to whole bytes, so 13 becomes (13 + 7) / 8 * 8 = 16;
            // with no size both lengths are 0.
            signature.VLL = (ushort)(size?.Height ?? 0);
        }

        public void Set(
            SignatureType signatureType,
            SignatureCompression signatureCompression, 
            System.Drawing.Bitmap bitmap)
        {
            if (bitmap == null)
            {
                Remove(signatureType);
                return;
            }

            // Converts the bitmap to one-bit raw data; the compression argument is stored in SRT.
            byte[] dat = EftsFile.SignatureConverter.ConvertFromBmpToOneBitRaw(bitmap);
            Typed.Type08Signature signature = new (this[signatureType] ?? AddRecord());
            signature.SIG = signatureType;
            signature.ISR = ScanningResolution.Minimum;
            signature.SRT = signatureCompression;
            signature.DAT = dat;

            // Make multiple of 8 (bit will not pad with 0's)
            signature.HLL = (ushort)(((bitmap.Width + 7) / 8) * 8);
            // Height is stored unchanged, while the width above is rounded up to a multiple of 8,
            // so 100 pixels become 104.
            signature.VLL = (ushort)bitmap.Height;
        }

        public byte[] Get(SignatureType signatureType)
        {
            // Returns null when no record of that type exists.
            return this[signatureType]?.DAT;
        }

        public void Remove(SignatureType? signatureType)
        {
            Type08 record = this[signatureType];
            if(record != null)
            {
                Remove(record);
            }
        }
    }
}
