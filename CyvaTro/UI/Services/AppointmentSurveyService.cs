/*
 * Posts appointment survey results to a web API and fetches the list of selectable survey reasons.
 * Each request URL is built by appending path segments to the enrollment base address held by the
 * injected website-info data access object.
 */
using Flurl;
using Flurl.Http;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.UI.Abstract;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace CyvaTro.UI.Services
{
    [Export(typeof(IAppointmentSurveyService))]
    public class AppointmentSurveyService : IAppointmentSurveyService
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;

        [ImportingConstructor]
        public AppointmentSurveyService(IWebsiteInfoDataAccess websiteInfo)
        {
            _websiteInfo = websiteInfo;
        }

        public async Task SubmitAppointmentSurvey(AppointmentSurvey appointmentSurvey)
        {
            // Sends the survey as a JSON POST to Appointment/SurveyResult under that base address.
            // The response body is ignored, and Flurl raises an exception to the caller for a
            // non-success status.
            await _websiteInfo.ApimEnrollment.AppendPathSegments("Appointment", "SurveyResult").PostJsonAsync(appointmentSurvey);
        }

        public async Task<AppointmentSurveyReason[]> GetAppointmentSurveyReasons()
        {
            // Reads a JSON array from Appointment/SurveyReason/List.
            return await _websiteInfo.ApimEnrollment.AppendPathSegments("Appointment", "SurveyReason", "List").GetJsonAsync<AppointmentSurveyReason[]>();
        }
    }
}
