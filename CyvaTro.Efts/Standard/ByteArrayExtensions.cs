/*
 * Appends values to a byte list in the forms a record writer needs: text as UTF-8, numbers as
 * zero-padded decimal text, and 16- and 32-bit integers as big-endian binary, each helper adding
 * to the end in call order.
 */
using System.Globalization;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Standard
{
    internal static class ByteArrayExtensions
    {
        public static void AddString(this List<byte> array, string text) => array.AddRange(text.ToByteArray());

        public static void AddRecordType(this List<byte> array, RecordType recordType)
        {
            // The record type is written as decimal digits, not binary; a value of 14 becomes the
            // two bytes for "1" and "4".
            var value = ((int)recordType).ToString("d");
            array.AddRange(value.ToByteArray());
        }

        public static void AddUInt16(this List<byte> array, string value)
        {
            var data = BitConverter.GetBytes(Convert.ToUInt16(value));
            // BitConverter uses machine byte order, so little-endian machines reverse it to
            // big-endian; "258" becomes 0x01 0x02.
            if (BitConverter.IsLittleEndian) Array.Reverse(data);

            array.AddRange(data);
        }

        public static void AddInt32(this List<byte> array, int value)
        {
            var data = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian) Array.Reverse(data);

            array.AddRange(data);
        }

        public static void AddInteger(this List<byte> array, int value, int zeroPadding)
        {
            // Pads with leading zeros to the given width, so 7 at width 3 gives "007"; longer
            // numbers are not cut.
            var data = value.ToString(CultureInfo.InvariantCulture).PadLeft(zeroPadding, '0').ToByteArray();
            array.AddRange(data);
        }

        public static void AddByte(this List<byte> array, string value) => array.AddByte(Convert.ToByte(value));

        public static void AddByte(this List<byte> array, int value) => array.Add(Convert.ToByte(value));

        public static void AddByteArray(this List<byte> array, byte[] value) => array.AddRange(value);
    }
}
