/*
 * Validates uploaded files against a fixed set of content types. A single IFormFile or an
 * IFormFile array passes only when each file's content type is listed, and a value of any other
 * type, including null, passes.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;
using CyvaTro.Integration.Common.Properties;

namespace CyvaTro.Integration.Common.Attributes;

/// <summary>
/// Checks if the file content type is in the list of allowed content types.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
public class FileContentTypeAttribute : ValidationAttribute
{
    private List<string> AllowedContentTypes { get; set; } = [];

    public FileContentTypeAttribute(params string[] contentTypes)
    {
        foreach (string contentType in contentTypes)
        {
            // Types are stored lowercased and without duplicates, so "Image/PNG" and "image/png"
            // give one entry.
            string lowerContentType = contentType.ToLower();

            if (!AllowedContentTypes.Exists(x => x == lowerContentType))
                AllowedContentTypes.Add(lowerContentType);
        }
    }

    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        ValidationResult errorResult = new(string.Format(Resources.FileContentTypeInvalid, string.Join(", ", AllowedContentTypes)));

        // The match is an exact string comparison against the stored lowercase entries.
        if (value is IFormFile file && !AllowedContentTypes.Exists(contentType => file.ContentType == contentType))
            return errorResult;

        // An empty array passes, since All is true for no elements.
        if (value is IFormFile[] files && !files.All(file => AllowedContentTypes.Exists(contentType => contentType == file.ContentType)))
            return errorResult;

        return ValidationResult.Success;
    }
}
