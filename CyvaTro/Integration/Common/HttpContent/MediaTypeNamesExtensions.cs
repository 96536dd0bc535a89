/*
 * Adds a static ExcelOpenXml property to MediaTypeNames.Application through an extension block,
 * giving the media type for .xlsx files.
 */
using System.Net.Mime;

namespace CyvaTro.Integration.Common.HttpContent;

public static class MediaTypeNamesExtensions
{

    extension(MediaTypeNames.Application)
    {
        /// <summary>
        /// OpenXML application/vnd.openxmlformats-officedocument.spreadsheetml.sheet .xlsx files
        /// </summary>
        public static string ExcelOpenXml => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
    }
}
