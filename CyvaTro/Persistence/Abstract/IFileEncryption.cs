using System.Threading.Tasks;

namespace CyvaTro.Persistence.Abstract
{
    /// <summary>
    /// This interface contains options for encrypting or not encrypting a file.
    /// </summary>
    public interface IFileEncryption
    {
        /// <summary>
        /// Matched against the EncryptEfts setting to choose the default.
        /// </summary>
        bool Encryption { get; }
        /// <summary>
        /// Given without the leading dot; the factory adds one when naming saved files.
        /// </summary>
        string Extension { get; }

        byte[] Read(string path);
        Task<byte[]> ReadAsync(string path);

        void Write(string path, byte[] data);
        Task WriteAsync(string path, byte[] data);
    }
}
