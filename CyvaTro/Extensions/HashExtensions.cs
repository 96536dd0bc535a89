using System.IO;
using System.Security.Cryptography;

namespace CyvaTro.Extensions;

public static class HashExtensions
{
    /// <summary>
    /// The hash of a file as lower-case hex (the form of the server's <c>FileSummary.Hash</c>).
    /// </summary>
    public static string GetHash(this HashAlgorithm hashAlgorithm, string pathName)
    {
        using var stream = File.OpenRead(pathName);
        // ToHexString yields upper case, so the result is lowered to compare equal with the
        // server's hash string.
        return Convert.ToHexString(hashAlgorithm.ComputeHash(stream)).ToLowerInvariant();
    }
}
