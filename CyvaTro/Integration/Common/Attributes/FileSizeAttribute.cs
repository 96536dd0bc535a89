/*
 * Validates uploads against a size limit counted in KB, MB or GB. It checks a single IFormFile or
 * an IFormFile array, and any other value, null included, passes.
 */
using CyvaTro.Integration.Common.Enums;
using CyvaTro.Integration.Common.Extensions;
using System.ComponentModel.DataAnnotations;
using CyvaTro.Integration.Common.Properties;
using Microsoft.AspNetCore.Http;

namespace CyvaTro.Integration.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public class FileSizeAttribute : ValidationAttribute
    {
        private int _maxFileSize;
        private FileSize _fileSize;

        private const int FileSizeDivisor = 1024;

        public FileSizeAttribute(int _maxFileSize, FileSize _fileSize)
        {
            this._maxFileSize = _maxFileSize;
            this._fileSize = _fileSize;
        }

        protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
        {
            var errorResult = new ValidationResult(string.Format(Resources.FileSizeInvalid, _maxFileSize, _fileSize.ToString()));

            if (value is IFormFile file)
            {
                // An empty upload fails even though zero bytes is under any limit.
                if (file.Length == 0)
                    return errorResult;

                var size = ConvertToFileSize(file.Length);

                // The limit is inclusive, so a file of exactly 5.0 MB passes a 5 MB limit.
                return size <= _maxFileSize ? ValidationResult.Success : errorResult;
            }

            // In an array, one empty or oversized file fails the whole set; an empty array passes.
            if (value is IFormFile[] files && files.Any(x => x.Length == 0 || ConvertToFileSize(x.Length) > _maxFileSize))
            {
                return errorResult;
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Divides the byte count by FileSizeDivisor.Pow of the unit's enum value (KB 1, MB 2, GB
        /// 3), giving a fractional size that is compared with the whole-number limit.
        /// </summary>
        private double ConvertToFileSize(long fileSizeInBytes)
            => (double)fileSizeInBytes / (double)FileSizeDivisor.Pow((int)_fileSize);
    }
}
