/*
 * Validates uploaded file names against a set of allowed extensions, for a single IFormFile or an
 * IFormFile array; any other value, including null, passes.
 */
using System.IO;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;
using CyvaTro.Integration.Common.Properties;

namespace CyvaTro.Integration.Common.Attributes;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter,
    AllowMultiple = false, Inherited = true)]
public class FileExtensionsAttribute : ValidationAttribute
{
    public List<string> AllowedExtensions { get; set; } = [];

    public FileExtensionsAttribute(params string[] fileExtensions)
    {
        foreach (string fileExtension in fileExtensions)
        {
            // Each extension is lowercased and given a leading dot, so "PDF" and ".pdf" both
            // become ".pdf", and duplicates are then dropped.
            string editedFileExtension = fileExtension.ToLower();
            
            if(!editedFileExtension.StartsWith('.'))
                editedFileExtension = "." + editedFileExtension;

            if (!AllowedExtensions.Exists(x => x == editedFileExtension))
                AllowedExtensions.Add(editedFileExtension);
        }
    }

    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        ValidationResult errorResult = new(string.Format(Resources.FileExtensionInvalid, string.Join(", ", AllowedExtensions)));

        if (value is IFormFile file)
        {
            // Path.GetExtension returns the dot form, so "report.Final.PDF" gives ".PDF", which
            // matches ".pdf" case-insensitively; a name without an extension gives an empty string
            // that never matches.
            string extension = Path.GetExtension(file.FileName);

            if (!AllowedExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase))
                return errorResult;
        }

        if (value is IFormFile[] files)
        {
            // The first file with an unlisted extension fails the whole array, and an empty array
            // passes.
            foreach (string extension in files.Select(file => Path.GetExtension(file.FileName)))
            {
                if (!AllowedExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase))
                    return errorResult;
            }
        }

        return ValidationResult.Success;
    }
}
