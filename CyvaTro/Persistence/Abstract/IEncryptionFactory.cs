/*
 * Contract that picks among file encryption strategies to read files, save data under a name and
 * check that name first.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CyvaTro.Persistence.Abstract
{
    public interface IEncryptionFactory
    {
        IEnumerable<IFileEncryption> FileEncryptions { get; set; }
        IFileEncryption Default { get; }

        string FileExtension { get; }

        Task<byte[]> ReadAsync(string fileName);
        Task SaveAsync(string tcn, byte[] eftsData);
        bool ValidateTCN(string tcn);
    }
}
