/*
 * Stores EFTS data as plain bytes and always writes to the given path with its extension changed
 * to eft. Reading tries the path as given, then the same path with the eft extension, and returns
 * an empty array when neither exists. Writes with a null or empty path do nothing.
 */
using CyvaTro.Persistence.Abstract;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading.Tasks;

namespace CyvaTro.Persistence.Concrete
{
    /// <summary>
    /// EFTS files kept as they are (".eft"), chosen when the settings do not ask for encryption.
    /// </summary>
    [Export(typeof(IFileEncryption))]
    public class NoEncryption : IFileEncryption
    {
        public bool Encryption => false;

        public string Extension => FileExtension;

        public static string FileExtension => "eft";

        public byte[] Read(string path)
        {
            // Example: a read of a.enc that does not exist falls back to a.eft in the same folder.
            if (!File.Exists(path)) path = Path.ChangeExtension(path, Extension);
            if (!File.Exists(path)) return new byte[0];
            return File.ReadAllBytes(path);
        }

        public async Task<byte[]> ReadAsync(string path)
        {
            if (!File.Exists(path)) path = Path.ChangeExtension(path, Extension);
            if (!File.Exists(path)) return new byte[0];
            return await File.ReadAllBytesAsync(path);
        }

        public void Write(string path, byte[] data)
        {
            if (string.IsNullOrEmpty(path)) return;
            File.WriteAllBytes(Path.ChangeExtension(path, Extension), data);
        }

        public async Task WriteAsync(string path, byte[] data)
        {
            if (string.IsNullOrEmpty(path)) return;
            await File.WriteAllBytesAsync(Path.ChangeExtension(path, Extension), data);
        }
    }
}
