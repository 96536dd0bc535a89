using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.UI.Abstract;
using Flurl;
using Flurl.Http;

namespace CyvaTro.UI.Services
{
    /// <summary>
    /// Lists of a scheduling entity (code and text) for the demographic combo boxes, from the enrollment API.
    /// </summary>
    [Export(typeof(ISchedulingEntityService))]
    public class SchedulingEntityService : ISchedulingEntityService
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;

        [ImportingConstructor]
        public SchedulingEntityService(IWebsiteInfoDataAccess websiteInfo)
        {
            _websiteInfo = websiteInfo;
        }

        /// <summary>
        /// The entity name becomes the first path segment. For example, "Country" requests
        /// Country/List. The JSON object maps codes to display text.
        /// </summary>
        public async Task<Dictionary<string, string>> GetListAsync(string entityName)
        {
            return await _websiteInfo.ApimEnrollment.AppendPathSegments(entityName, "List").GetJsonAsync<Dictionary<string, string>>();
        }
    }
}
