using System.Net;
using System.Security;

namespace CyvaTro.Presentation.Extensions
{
    public static class SecureStringExtensions
    {
        /// <summary>
        /// The plain text of a secure string (null stays null).
        /// </summary>
        public static string ToInsecureString(this SecureString secureString)
        {
            // NetworkCredential reads the secure string into a plain managed string.
            return secureString == null ? null : new NetworkCredential(string.Empty, secureString).Password;
        }
    }
}
