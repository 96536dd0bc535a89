namespace CyvaTro.Integration.Common.Properties;

/// <summary>
/// Validation messages of the upload and e-mail attributes (format strings).
/// </summary>
internal static class Resources
{
    /// <summary>
    /// {0} is the size limit and {1} its unit; 5 and "MB" give "The file must not be larger than 5
    /// MB."
    /// </summary>
    internal static string FileSizeInvalid => "The file must not be larger than {0} {1}.";

    internal static string EmailInvalid => "{0} is not a valid e-mail address.";

    internal static string FileContentTypeInvalid => "The file type must be one of: {0}.";

    internal static string FileExtensionInvalid => "The file extension must be one of: {0}.";
}
