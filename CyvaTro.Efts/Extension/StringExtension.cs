using System;
using System.Globalization;

namespace CyvaTro.Efts.Extension
{
    public static class StringExtension
    {
        /// <summary>
        /// The purpose of this extension is to return a shorter string without throwing an exception if the length is less than the number of characters requested
        /// </summary>
        /// <param name="text"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        public static string SafeSubString(this string text, int startIndex)
        {
            // Length runs to the end of the text, e.g. "abcdef" from 2 gives 4 and "cdef". A null
            // text still gives null from the overload.
            return SafeSubString(text, startIndex, (text?.Length ?? 0) - startIndex);
        }

        /// <summary>
        /// The purpose of this extension is to return a shorter string without throwing an exception if the length is less than the number of characters requested
        /// </summary>
        /// <param name="text"></param>
        /// <param name="startIndex"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string SafeSubString(this string text, int startIndex, int length)
        {
            if (text == null)
                return null;

            // Only the start is clamped, not the length, so ("abcdef", -2, 3) returns "abc".
            startIndex = Math.Max(0, startIndex);

            // A start past the end or a length of zero or less gives an empty string instead of
            // throwing.
            if (startIndex >= text.Length || length <= 0)
            {
                return String.Empty;
            }

            if (startIndex + length > text.Length)
            {
                length = text.Length - startIndex;
            }

            return text.Substring(startIndex, length);
        }

        /// <summary>
        /// The purpose of this method is to truncate the string based on desired length, starting at zero
        /// </summary>
        /// <param name="value">The value itself</param>
        /// <param name="maxLength">The max length value</param>
        /// <returns>The truncated string</returns>
        public static string Truncate(this string value, int maxLength)
        {
            return value.SafeSubString(0, maxLength);
        }

        /// <summary>
        /// The purpose of this method is to truncate the string based on desired length, starting at the last character and moving backwards
        /// </summary>
        /// <param name="value">The value itself</param>
        /// <param name="maxLength">The max length value</param>
        /// <returns>The truncated string</returns>
        public static string TruncateLast(this string value, int maxLength)
        {
            // The start is counted back from the end, e.g. "abcdef" with 3 gives "def". A larger
            // maxLength clamps the start to 0 and returns the whole string.
            return value.SafeSubString((value?.Length ?? 0) - maxLength, maxLength);
        }

        /// <summary>
        /// The purpose of this method is to titalize the text
        /// Sample Input: 'STATE USE CONTRIBUTABLE'
        /// Output: 'State Use Contributable'
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ToTitleCase(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            // Lowering first is needed because ToTitleCase leaves all-uppercase words unchanged.
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.ToLower());
        }
    }
}
