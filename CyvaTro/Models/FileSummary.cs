namespace CyvaTro.Models;

/// <summary>
/// A validation file on the server: its name and MD5 hash (lower-case hex).
/// </summary>
public class FileSummary
{
    public string FileName { get; set; }

    /// <summary>
    /// Stored as given; nothing here checks or normalises the hash.
    /// </summary>
    public string Hash { get; set; }
}
