/*
 * Loads allowable values for one configuration from fixed-width text files, looking first in the
 * shared application-data folder and then beside the application. Each data line after the header
 * can be filtered on a single character. GetValues then cuts it into trimmed, optionally re-cased
 * fields, which become one AllowableValueLine.
 */
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Abstract;
using CyvaTro.Efts.Validation.Models;

namespace CyvaTro.Efts.Validation.Services;

public class ValidationFileService : IValidationFileService
{
    private readonly string _validationFilesFolder;
    private readonly string _validationFilesLocal;

    /// <summary>
    /// Both folders end in "Validation Files" plus the configuration name, one under
    /// CommonApplicationData/CyvaTro and one under the base directory.
    /// </summary>
    public ValidationFileService(string configurationName)
    {

        var appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        _validationFilesFolder = Path.Combine(appData, "CyvaTro", "Validation Files", configurationName);
        _validationFilesLocal = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Validation Files", configurationName);
    }

    public AllowableValueCollection GetAllowableValues(string fileName, TablePosition[] tablePositions,
        TableFilter? tableFilter = null)
    {
        AllowableValueCollection returnValue = new AllowableValueCollection();
        var filePath = Path.Combine(_validationFilesFolder, fileName);

        // A file in the shared folder wins. If the file is missing from both places, the result is
        // an empty collection, not an error.
        if (!File.Exists(filePath))
            filePath = Path.Combine(_validationFilesLocal, fileName);

        if (!File.Exists(filePath))
            return returnValue;

        // Skip(1) drops the first line as a header, even if it holds data.
        var lines = File.ReadAllLines(filePath).Skip(1).ToArray();

        foreach (var line in lines)
        {
            AllowableValueLine allowableValue;
            if (string.IsNullOrWhiteSpace(line))
                continue;
            switch (true)
            {
                case true when tableFilter == null:
                // With a filter, only lines whose character at Column equals Value are kept; a
                // line shorter than Column + 1 makes Substring throw.
                case true when line.Substring(tableFilter.Column, 1) == tableFilter.Value:
                    {
                        var values = GetValues(tablePositions, line);
                        allowableValue = new AllowableValueLine(values.ToArray<object>());
                        // A line whose Key is already present is not added, so the first such line
                        // in the file wins.
                        if (!returnValue.Exists(x => x.Key == allowableValue.Key))
                            returnValue.Add(allowableValue);
                        break;
                    }
            }
        }
        return returnValue;
    }

    private static string[] GetValues(TablePosition[] tablePositions, string line)
    {
        var returnValue = new List<string>();
        foreach (var tablePosition in tablePositions)
        {
            var value = line.SafeSubString(tablePosition.Start, tablePosition.Length).Trim();

            // Casing is matched case-insensitively; null or any other word leaves the trimmed text
            // unchanged, e.g. " ohio " with "Upper" becomes "OHIO".
            switch(tablePosition.Casing?.ToLowerInvariant())
            {
                case "title":
                    value = value.ToTitleCase();
                    break;
                case "upper":
                    value = value.ToUpper();
                    break;
                case "lower":
                    value = value.ToLower();
                    break;
            }

            returnValue.Add(value);
        }

        return returnValue.ToArray();
    }
}
