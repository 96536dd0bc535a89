/*
 * Converts text to UTF-8 bytes, giving an empty array for null or empty text.
 */
using System.Text;

namespace CyvaTro.Efts.Standard
{
    internal static class StringExtensions
    {
        public static byte[] ToByteArray(this string?text)
        {
            return string.IsNullOrEmpty(text) ? Array.Empty<byte>() : Encoding.UTF8.GetBytes(text);
        }
    }
}
