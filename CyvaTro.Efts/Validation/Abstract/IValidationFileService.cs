/*
 * Declares one lookup returning allowable values for a file, table positions and optional filter.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Models;

namespace CyvaTro.Efts.Validation.Abstract
{
    public interface IValidationFileService
    {
        AllowableValueCollection GetAllowableValues(string fileName, TablePosition[] tablePositions ,TableFilter tableFilter = null);
    }
}
