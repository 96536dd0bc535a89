using System.IO;

namespace CyvaTro.Efts.Extension
{
    /// <summary>
    /// Extension methods for common IO functions
    /// </summary>
    public static class SystemIOExtensions
    {
        /// <summary>
        /// Add a trailing directory separator or alternate directory separator to the end of a path (if one does not exist), returns string.Empty if the path is null or empty
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string AddDirectorySeparatorToPath(string path)
        {
            // Null or empty input gives an empty string, never a lone separator.
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            var separator = Path.DirectorySeparatorChar.ToString();
            var altSeparator = Path.AltDirectorySeparatorChar.ToString();

            // Either separator counts as trailing, so "dir/" is not given a second one. Only the
            // platform's primary separator is ever appended.
            if (!path.EndsWith(separator) && !path.EndsWith(altSeparator))
                path += separator;

            return path;
        }
    }
}
