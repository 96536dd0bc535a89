/*
 * Character checks that accept only ASCII letters and digits, unlike char.IsLetter, which accepts
 * any Unicode letter.
 */
namespace CyvaTro.Efts.Extension
{
    public static class CharExtension
    {
        public static bool IsLetterAscii(this char c)
        {
            if ((c >= 'A') && (c <= 'Z')) return true;
            if ((c >= 'a') && (c <= 'z')) return true;

            return false;
        }

        public static bool IsLetterOrDigitAscii(this char c)
        {
            if ((c >= 'A') && (c <= 'Z')) return true;
            if ((c >= 'a') && (c <= 'z')) return true;
            if ((c >= '0') && (c <= '9')) return true;

            return false;
        }

        /// <summary>
        /// Not an extension method; it is true for code 127 and everything above it.
        /// </summary>
        public static bool IsLetter8Bit(char c)
        {
            return (c >= 127);
        }
    }
}
