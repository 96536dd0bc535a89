/*
 * Byte-array helpers that parse the tagged and binary layouts read by the field and record
 * classes. Text pieces are found by locating separator bytes with Array.IndexOf and are decoded as
 * UTF-8. Integers are either parsed from that text or read as big-endian binary. FieldInfo builds
 * on the separator helpers, and Field.Deserialize uses the cursor-based GetData to split
 * subfields.
 */
using CyvaTro.Efts.Enums;
using System;
using System.Text;

namespace CyvaTro.Efts.Standard
{
    internal static class ArrayExtensions
    {
        public static int GetFirstOccurrence<T>(this T[] array, T element)
        {
            return Array.IndexOf(array, element);
        }
        public static int GetFirstOccurrence<T>(this T[] array, T element, int startIndex)
        {
            return Array.IndexOf(array, element, startIndex);
        }

        public static string GetString(this byte[] array)
        {
            return Encoding.UTF8.GetString(array);
        }
        public static string GetString(this byte[] array, byte separator)
        {
            byte[] data = array.GetData(separator);
            return Encoding.UTF8.GetString(data);
        }
        /// <summary>
        /// Returns the text strictly between the first separator1 and the first separator2, or null
        /// if either byte is missing. Both searches start at index 0, so the separators must appear
        /// in that order: separators at 3 and 7 give the three bytes 4 to 6.
        /// </summary>
        public static string GetString(this byte[] array, byte separator1, byte separator2)
        {
            int startIndex = array.GetFirstOccurrence(separator1);
            int endIndex = array.GetFirstOccurrence(separator2);
            if (startIndex == -1 || endIndex == -1)
                return null;
            byte[] data = new byte[endIndex - startIndex - 1];
            Buffer.BlockCopy(array, startIndex + 1, data, 0, data.Length);
            return Encoding.UTF8.GetString(data);
        }

        public static int GetInteger(this byte[] array)
        {
            return Convert.ToInt32(array.GetString());
        }
        public static int GetInteger(this byte[] array, byte separator)
        {
            return Convert.ToInt32(array.GetString(separator));
        }
        /// <summary>
        /// Convert.ToInt32 turns a null string into 0, so a missing separator gives 0 rather than
        /// an exception.
        /// </summary>
        public static int GetInteger(this byte[] array, byte separator1, byte separator2)
        {
            return Convert.ToInt32(array.GetString(separator1, separator2));
        }

        /// <summary>
        /// Reads four bytes at index as a big-endian Int32, reversing them on little-endian hosts
        /// before BitConverter is called; bytes 00 00 01 02 give 258.
        /// </summary>
        public static int GetInt32(this byte[] array, int index)
        {
            byte[] data = new byte[4];
            Buffer.BlockCopy(array, index, data, 0, 4);
            if (BitConverter.IsLittleEndian) Array.Reverse(data);
            return BitConverter.ToInt32(data, 0);
        }
        /// <summary>
        /// Same approach for two bytes: 01 00 gives 256.
        /// </summary>
        public static ushort GetUInt16(this byte[] array, int index)
        {
            var data = new byte[2];
            Buffer.BlockCopy(array, index, data, 0, 2);
            if (BitConverter.IsLittleEndian) Array.Reverse(data);
            return BitConverter.ToUInt16(data, 0);
        }

        /// <summary>
        /// The integer before the separator is cast straight to RecordType, with no check that it
        /// names a defined member.
        /// </summary>
        public static RecordType GetRecordType(this byte[] array, byte separator)
        {
            return (RecordType)array.GetInteger(separator);
        }

        public static byte[] GetData(this byte[] array, byte separator)
        {
            int endIndex = array.GetFirstOccurrence(separator);
            if (endIndex == -1)
                return null;
            byte[] data = new byte[endIndex];
            Buffer.BlockCopy(array, 0, data, 0, endIndex);
            return data;
        }
        /// <summary>
        /// Cursor-based reader that returns the bytes from index up to the next separator, or to
        /// the end if there is none, and moves index just past that separator. For A RS B starting
        /// at 0 it yields [A] (index 2), then [B] (index 4), then null, because index is past the
        /// end. A trailing separator leaves index equal to Length, so no empty final piece appears.
        /// </summary>
        public static byte[] GetData(this byte[] array, byte separator, ref int index)
        {
            if (index >= array.Length)
                return null;
            int endIndex = array.GetFirstOccurrence(separator, index);
            if (endIndex == -1)
                endIndex = array.Length;
            byte[] data = new byte[endIndex - index];
            Buffer.BlockCopy(array, index, data, 0, endIndex - index);
            index = endIndex + 1;
            return data;
        }
        /// <summary>
        /// Returns null when index is past the end; otherwise it copies exactly length bytes, and
        /// Buffer.BlockCopy throws if that range runs beyond the array.
        /// </summary>
        public static byte[] GetData(this byte[] array, int index, int length)
        {
            if (index >= array.Length)
                return null;
            byte[] data = new byte[length];
            Buffer.BlockCopy(array, index, data, 0, data.Length);
            return data;
        }
        public static byte[] GetDataAfter(this byte[] array, byte separator)
        {
            int separatorIndex = array.GetFirstOccurrence(separator);
            if (separatorIndex == -1)
                separatorIndex = 0;
            byte[] data = new byte[array.Length - separatorIndex - 1];
            Buffer.BlockCopy(array, separatorIndex + 1, data, 0, data.Length);
            return data;
        }
        
        /// <summary>
        /// Only ten bytes from index are copied and parsed, so the tag and anything read as Data
        /// must fit in that window.
        /// </summary>
        public static FieldInfo GetFieldInfo(this byte[] array, int index)
        {
            var data = new byte[10];
            Buffer.BlockCopy(array, index, data, 0, data.Length);
            return new FieldInfo(data);
        }
        public static FieldInfo GetFieldInfo(this byte[] array)
        {
            return new FieldInfo(array);
        }
    }
}
