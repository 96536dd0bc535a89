/*
 * Fingerprint image record with an 18-byte header: length (0–3), IDC (4), IMP (5), FGP (6), five
 * bytes ignored on read (7–11), ISR (12), HLL (13–14), VLL (15–16) and GCA (17), followed by the
 * DAT image bytes. Header values are kept as decimal text in fields 3 to 8.
 */
using CyvaTro.Efts.Enums;
using System;
using System.Collections.Generic;

namespace CyvaTro.Efts.Standard
{
    public abstract class RecordFingerprint : RecordBinary
    {
        private const int
            TX_IMP = 3,
            TX_FGP = 4,
            TX_ISR = 5,
            TX_HLL = 6,
            TX_VLL = 7,
            TX_GCA = 8;

        public FingerPosition FGP
        {
            get
            {
                // Text that doesn't parse as a FingerPosition gives Unknown.
                return Enum.TryParse(this[TX_FGP, 0, 0], out FingerPosition result) ?
                    result : FingerPosition.Unknown;
            }
            set
            {
                this[TX_FGP, 0, 0] = ((int)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Occurrence.Serialize sorts by Order, so records are written by finger position.
        /// </summary>
        public override int Order => (int)FGP;

        protected override void Deserialize(byte[] data)
        {
            base.Deserialize(data);
            this[TX_IMP, 0, 0] = $"{data[5]}";
            this[TX_FGP, 0, 0] = $"{data[6]}";
            this[TX_ISR, 0, 0] = $"{data[12]}";
            this[TX_HLL, 0, 0] = $"{data.GetUInt16(13)}";
            this[TX_VLL, 0, 0] = $"{data.GetUInt16(15)}";
            this[TX_GCA, 0, 0] = $"{data[17]}";
            DAT = data.GetData(18, data.Length - 18);
        }

        public override void Serialize(List<byte> data)
        {
            base.Serialize(data);
            data.AddByte(this[TX_IMP, 0, 0]);
            data.AddByte(this[TX_FGP, 0, 0]);
            // Bytes 7 to 11 are written as 0xFF.
            data.AddByte(0xFF);
            data.AddByte(0xFF);
            data.AddByte(0xFF);
            data.AddByte(0xFF);
            data.AddByte(0xFF);
            data.AddByte(this[TX_ISR, 0, 0]);
            data.AddUInt16(this[TX_HLL, 0, 0]);
            data.AddUInt16(this[TX_VLL, 0, 0]);
            data.AddByte(this[TX_GCA, 0, 0]);
            data.AddByteArray(DAT);
        }
    }
}
