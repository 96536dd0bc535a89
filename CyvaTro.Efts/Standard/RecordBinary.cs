/*
 * Binary record laid out as a 4-byte big-endian length, one IDC byte, then subclass data. Fields 1
 * and 2 are the binary length and IDC fields, and every other field number becomes a FieldBinary.
 */
using CyvaTro.Efts.Enums;
using System;
using System.Collections.Generic;

namespace CyvaTro.Efts.Standard
{
    public abstract class RecordBinary : Record
    {
        private const int 
            T2_LEN = 1,
            T2_IDC = 2;

        #region Properties
        /// <summary>
        /// Adds the IDC field after base setup; SortedList.Add throws if the key exists, so
        /// Initialize may run only once per record.
        /// </summary>
        public override void Initialize(EftsFile eftsFile)
        {
            base.Initialize(eftsFile);
            Add(T2_IDC, new FieldBinaryIDC(eftsFile, this, T2_IDC));
        }
        public override int IDC
        {
            get
            {
                return Convert.ToInt16(GetField(T2_IDC).Value);
            }
            set
            {
                GetField(T2_IDC).Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        internal virtual int DataLength => 18;
        public byte[] DAT { get; set; }
        #endregion

        protected override Field CreateField(int fieldNumber)
        {
            if (fieldNumber == T2_LEN)
                return new FieldBinaryLen(this, fieldNumber);
            else
                return new FieldBinary(this, fieldNumber);
        }

        /// <summary>
        /// The length read at fsIndex covers the whole record, header included; that many bytes are
        /// sliced out and fsIndex advances past them.
        /// </summary>
        public override void Deserialize(byte[] data, ref int fsIndex)
        {
            var len = data.GetInt32(fsIndex);
            Deserialize(data.GetData(fsIndex, len));
            fsIndex += len;
        }

        protected virtual void Deserialize(byte[] data)
        {
            // Byte 4 follows the 4-byte length.
            IDC = data[4];
        }

        public override void Serialize(List<byte> data)
        {
            data.AddInt32(LEN);
            data.AddByte(IDC);
        }
    }
}
