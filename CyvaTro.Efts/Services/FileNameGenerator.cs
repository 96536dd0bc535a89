/*
 * Sets eftsFile.FileName to the directory joined with the transaction's TCN, whose extension is
 * changed: "ABC123" with ".eft" gives "ABC123.eft".
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Services;

public sealed class FileNameGenerator : IFileNameGenerator
{
    public void GenerateFileName(EftsFile eftsFile, string fileExtension, string fileDirectory)
    {
        var fileName = Path.ChangeExtension(eftsFile[RecordType.Transaction, "TCN", 0, 0], fileExtension);
        eftsFile.FileName = Path.Combine(fileDirectory, fileName);
    }
}
