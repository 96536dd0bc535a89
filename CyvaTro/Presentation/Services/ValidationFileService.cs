/*
 * Keeps the local validation folder for an enrollment type in step with the server. SyncFilesAsync
 * fetches a summary list and skips entries whose path resolves outside the folder. It then
 * compares each local file's MD5 with the listed hash and downloads only files that are missing or
 * differ. Files are handled one after another and share one MD5 instance.
 */
using System.IO;
using System.Security.Cryptography;
using Flurl;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Extensions;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using System.ComponentModel.Composition;

namespace CyvaTro.Presentation.Services;

[Export(typeof(IValidationFileService))]
internal class ValidationFileService : IValidationFileService
{
    private readonly IFileLocations fileLocations;
    private readonly IWebsiteInfoDataAccess websiteInfo;

    [ImportingConstructor]
    public ValidationFileService(IFileLocations _fileLocations, IWebsiteInfoDataAccess _websiteInfo)
    {
        fileLocations = _fileLocations;
        websiteInfo = _websiteInfo;
    }

    public async Task SyncFilesAsync(string enrollmentType)
    {
        var files = await this.GetFileSummaryAsync(enrollmentType);
        var directoryName = fileLocations.GetValidationPath(enrollmentType);

        using var md5 = MD5.Create();
        foreach (var file in files)
        {
            var pathName = Path.Combine(directoryName, file.FileName);
            // A name such as "..\x.json" resolves outside the folder and is silently skipped.
            if (!IsInsideDirectory(directoryName, pathName))
                continue;

            if (File.Exists(pathName))
            {
                var hash = md5.GetHash(pathName);
                // When the hashes match, the local copy is current and no download happens.
                if (file.Hash == hash)
                    continue;
            }

            await this.SyncFileAsync(pathName, file, enrollmentType);
        }
    }

    private static bool IsInsideDirectory(string directoryName, string pathName)
    {
        // An empty directory name falls back to the working directory. The separator is appended
        // so that "C:\data" does not match a path in "C:\data2", and the comparison ignores case.
        var basePath = Path.GetFullPath(string.IsNullOrEmpty(directoryName) ? "." : directoryName);
        if (!Path.EndsInDirectorySeparator(basePath))
            basePath += Path.DirectorySeparatorChar;
        var fullPath = Path.GetFullPath(pathName);
        return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    private async Task SyncFileAsync(string pathName, FileSummary fileSummary, string enrollmentType)
    {
        var content = await this.DownloadFileAsync(enrollmentType, fileSummary.FileName);
        // A null or empty download leaves any existing local file untouched.
        if (content == null || content.Length <= 0) return;

        // Subfolders are created for names that contain separators, such as "sub/a.xml".
        Directory.CreateDirectory(Path.GetDirectoryName(pathName)!);
        await File.WriteAllBytesAsync(pathName, content);
    }

    /// <summary>
    /// This is a GET to validationFiles/{enrollmentType} on the enrollment API, returning a JSON
    /// array of FileSummary entries.
    /// </summary>
    private async Task<FileSummary[]?> GetFileSummaryAsync(string enrollmentType)
        => await websiteInfo.ApimEnrollment.AppendPathSegments(
            [
                "validationFiles",
                enrollmentType
            ])
            .GetJsonAsync<FileSummary[]>();

    /// <summary>
    /// The file body comes back as JSON and is deserialized into a byte array, which JSON carries
    /// as a base64 string.
    /// </summary>
    private async Task<byte[]?> DownloadFileAsync(string enrollmentType, string fileName) =>
        await websiteInfo.ApimEnrollment.AppendPathSegments(
            [
                "validationFiles",
                enrollmentType,
                fileName
            ])
            .GetJsonAsync<byte[]>();
}
