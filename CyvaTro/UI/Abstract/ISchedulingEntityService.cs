/*
 * Fetches a named entity's list asynchronously as a string-to-string dictionary.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CyvaTro.UI.Abstract
{
    public interface ISchedulingEntityService
    {
        Task<Dictionary<string, string>> GetListAsync(string entityName);
    }
}
