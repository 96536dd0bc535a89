/*
 * Contract for submitting an appointment survey and fetching the reasons that SurveyStore caches.
 */
using System.Threading.Tasks;
using CyvaTro.Contracts.Models.Appointment;

namespace CyvaTro.UI.Abstract
{
    public interface IAppointmentSurveyService
    {
        Task SubmitAppointmentSurvey(AppointmentSurvey appointmentSurvey);

        Task<AppointmentSurveyReason[]> GetAppointmentSurveyReasons();
    }
}
