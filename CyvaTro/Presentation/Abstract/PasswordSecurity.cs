/*
 * Protects passwords with Windows DPAPI in local-machine scope, so protected data can be
 * unprotected only on the same machine. The entropy-taking methods use a caller-kept random
 * entropy, while the Unsafe pair uses none. EncryptPassword returns raw bytes, but
 * EncryptPasswordUnsafe returns base64, which is the form both decrypt methods expect. Secure
 * strings become plain text through NetworkCredential before UTF-8 encoding.
 */
using System;
using System.ComponentModel.Composition;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace CyvaTro.Presentation.Abstract
{
    /// <summary>
    /// Password security with the Windows data protection (DPAPI, machine scope), with or without an entropy.
    /// </summary>
    [Export(typeof(IPasswordSecurity))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PasswordSecurity : IPasswordSecurity
    {
        /// <summary>
        /// The entropy of this station's AES encryption (from the station settings)
        /// </summary>
        public static string AesEntropy { get; set; }

        /// <summary>
        /// Sixteen bytes from the cryptographic random generator, to be passed to both
        /// EncryptPassword and DecryptPassword.
        /// </summary>
        public byte[] CreateEntropy() => RandomNumberGenerator.GetBytes(16);

        public byte[] EncryptPassword(SecureString secureString, byte[] entropy) =>
            ProtectedData.Protect(Encoding.UTF8.GetBytes(ToPlain(secureString)), entropy, DataProtectionScope.LocalMachine);

        public string DecryptPassword(string password, string passwordEntropy)
        {
            // Null or empty input is returned as it is, without base64 decoding or DPAPI.
            if (string.IsNullOrEmpty(password)) { return password; }
            // An empty entropy means the data is unprotected with none, matching what
            // EncryptPasswordUnsafe produced.
            var entropy = string.IsNullOrEmpty(passwordEntropy) ? null : Convert.FromBase64String(passwordEntropy);
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(password), entropy, DataProtectionScope.LocalMachine));
        }

        public string GenerateDummyPasswordExactLength(string password, string entropy = null)
        {
            if (string.IsNullOrEmpty(password)) { return string.Empty; }
            // Decrypts only to learn the length: an eight-character password gives eight
            // asterisks. A null entropy takes the entropy-free path.
            var plain = entropy == null ? DecryptPasswordUnsafe(password) : DecryptPassword(password, entropy);
            return new string('*', plain.Length);
        }

        public string EncryptPasswordUnsafe(SecureString secureString) =>
            Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(ToPlain(secureString)), null, DataProtectionScope.LocalMachine));

        public string DecryptPasswordUnsafe(string encryptedPassword) => DecryptPassword(encryptedPassword, null);

        /// <summary>
        /// A null password from the credential becomes empty text, so UTF-8 encoding is never given
        /// null.
        /// </summary>
        private static string ToPlain(SecureString secureString) => new NetworkCredential(string.Empty, secureString).Password ?? string.Empty;
    }
}
