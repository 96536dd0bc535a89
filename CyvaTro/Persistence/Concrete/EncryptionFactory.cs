/*
 * Routes file reads and writes to one of the imported IFileEncryption strategies. Writing always
 * goes through Default, which is the first strategy whose Encryption flag equals the EncryptEfts
 * setting. Reading picks a strategy by the file's extension, so files saved under an earlier
 * setting stay readable. SaveAsync and ValidateTCN share one check: the name joined onto the EFTS
 * directory must stay directly inside it.
 */
using CyvaTro.Efts.Properties;
using CyvaTro.Models;
using CyvaTro.Persistence.Abstract;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading.Tasks;

namespace CyvaTro.Persistence.Concrete
{
    [Export(typeof(IEncryptionFactory)), PartCreationPolicy(CreationPolicy.Shared)]
    public class EncryptionFactory : IEncryptionFactory
    {
        [Import]
        public AdministrationSettings AdministrationSettings { get; set; }

        [Import]
        public CyvaTro.Abstract.IFileLocations FileLocations { get; set; }

        [Import]
        public CyvaTro.Abstract.IEventWriter EventWriter { get; set; }

        [ImportMany(typeof(IFileEncryption))]
        public IEnumerable<IFileEncryption> FileEncryptions { get; set;}

        [NotNull]
        public IFileEncryption Default
        {
            get
            {
                foreach (IFileEncryption fileEncryption in FileEncryptions)
                {
                    // The first match in import order wins. If no strategy matches, the getter
                    // throws, and so does every member that uses it, including FileExtension,
                    // SaveAsync and ValidateTCN.
                    if (fileEncryption.Encryption == AdministrationSettings.EncryptEfts) return fileEncryption;
                }

                throw new InvalidOperationException("The default 'IFileEncryption' was not found");
            }
        }

        public string FileExtension => Default.Extension;

        public async Task<byte[]> ReadAsync(string fileName)
        {
            string extension = Path.GetExtension(fileName);

            if (string.IsNullOrEmpty(extension)) throw new InvalidOperationException("The file name " + fileName + " didn't have an extension to use");

            foreach (IFileEncryption fileEncryption in FileEncryptions)
            {
                // Path.GetExtension keeps the dot, so ".enc" ends with "enc". The first reader in
                // import order whose extension is a suffix is used.
                if (extension.EndsWith(fileEncryption.Extension))
                {
                    return await fileEncryption.ReadAsync(fileName);
                }
            }
            throw new InvalidOperationException("There were no EFTS file readers to decrypt " + extension);
        }

        public async Task SaveAsync(string tcn, byte[] eftsData)
        {
#pragma warning disable S2689 // The resulting path is checked against the EFTS directory before use
            string file = Path.Combine(FileLocations.EftsFileDirectory, tcn + "." + Default.Extension);
#pragma warning restore S2689
            // A name with a separator or a rooted path leaves the folder; for example, "sub\1"
            // gives the directory EFTS\sub. In that case the attempt is logged and nothing is
            // written.
            if (Path.GetDirectoryName(file) != FileLocations.EftsFileDirectory)
            {
                EventWriter.Write("Sanitize the TCN. Attempt made to save EFTS file to: " + file + ".");
                return;
            }
            await Default.WriteAsync(file, eftsData);
        }

        public bool ValidateTCN(string tcn) => Path.GetDirectoryName(Path.Combine(FileLocations.EftsFileDirectory, tcn + @"." + Default.Extension)) == FileLocations.EftsFileDirectory;
    }
}
