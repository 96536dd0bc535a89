/*
 * Seals data with Windows DPAPI in machine scope and stores it under the "enc" extension, as the
 * IFileEncryption strategy whose Encryption flag is true. Reads fall back to the same name with
 * that extension and return an empty array when neither file exists. They decrypt only when the
 * path ends in that extension. Because the scope is LocalMachine, any account on the same machine
 * can decrypt the files, but another machine cannot.
 */
using CyvaTro.Persistence.Abstract;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace CyvaTro.Persistence.Concrete
{
    [Export(typeof(IFileEncryption))]
    public class FileEncryption : IFileEncryption
    {
        public bool Encryption => true;

        public string Extension => FileExtension;
        
        public static string FileExtension => "enc";

        static readonly byte[] Entropy = {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public byte[] Read(string path)
        {
            // A missing path is retried with its extension replaced; for example, "1.eft" becomes
            // "1.enc".
            if (!File.Exists(path)) path = Path.ChangeExtension(path, Extension);
            if (!File.Exists(path)) return new byte[0];
            var data = File.ReadAllBytes(path);
            // Unencrypted files found under the original name are returned as read. A file that
            // fails to decrypt is also returned raw.
            if (path.EndsWith(Extension))
            {
                try
                {
#pragma warning disable CS0618 // It is needed because only encrypted items will be decrypted
                    return ProtectedData.Unprotect(data, optionalEntropy: Entropy, scope: DataProtectionScope.LocalMachine);
#pragma warning restore CS0618 
                }
                catch (CryptographicException)
                {
                }
            }
            return data;
        }

        public async Task<byte[]> ReadAsync(string path)
        {
            if (!File.Exists(path)) path = Path.ChangeExtension(path, Extension);
            if (!File.Exists(path)) return new byte[0];
            using (var file = new FileStream(path, FileMode.Open))
            {
                var data = new byte[file.Length];
                await file.ReadAsync(data, 0, data.Length);
                // Unlike Read, a decryption failure here is not caught and reaches the caller.
                if (path.EndsWith(Extension))
                {
                    return Unprotect(data);
                }
                return data;
            }
        }

        public void Write(string path, byte[] data)
        {
            if (string.IsNullOrEmpty(path)) return;
            // An existing plain "eft" file is removed before its encrypted copy is written, and
            // deletion errors are ignored. A name ending in "efts" does not match this suffix.
            if (path.EndsWith("eft")) // clean up archived files
            {
                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch
                {
                }

            }
            path = Path.ChangeExtension(path, Extension);
            data = Protect(data);
            File.WriteAllBytes(path, data);
        }

        public async Task WriteAsync(string path, byte[] data)
        {
            // The extension is always forced to "enc", and FileMode.Create overwrites any existing
            // file. Unlike Write, this method removes no plain file.
            path = Path.ChangeExtension(path, Extension);
            data = Protect(data);
            using (var file = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
            {
                await file.WriteAsync(data, 0, data.Length);
            }
        }

        static byte[] Protect(byte[] data)
        {
            try
            {
#pragma warning disable CS0618 // ProtectedData is appropriate for per-machine workstation use
                return ProtectedData.Protect(data, Entropy, DataProtectionScope.LocalMachine);
#pragma warning restore CS0618
            }
            catch (CryptographicException)
            {
            }
            // Returns null when DPAPI fails, so callers receive null instead of ciphertext.
            return null;
        }

        static byte[] Unprotect(byte[] data)
        {
            if (data == null) return null;
#pragma warning disable CS0618 // Decryption is needed only when the extension enc (which is only set when encrypted) is used.
            return ProtectedData.Unprotect(data, Entropy, DataProtectionScope.LocalMachine);
#pragma warning restore CS0618
        }
    }
}
