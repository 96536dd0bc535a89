/*
 * Caches the appointment survey reasons for the container's single shared instance. LoadAsync asks
 * IAppointmentSurveyService for them only while SurveyReasons is null, so callers read
 * SurveyReasons after awaiting LoadAsync.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.UI.Abstract;

namespace CyvaTro.Stores
{
    /// <summary>
    /// The appointment survey reasons, fetched once from the backend.
    /// </summary>
    [Export(typeof(SurveyStore))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SurveyStore
    {
        private readonly IAppointmentSurveyService _appointmentSurveyService;

        [ImportingConstructor]
        public SurveyStore(IAppointmentSurveyService appointmentSurveyService)
        {
            _appointmentSurveyService = appointmentSurveyService;
        }

        public AppointmentSurveyReason[] SurveyReasons { get; set; }

        public async Task LoadAsync()
        {
            // Any non-null result, even an empty array, stops further fetches; a null result or a
            // null assignment makes the next call fetch again.
            SurveyReasons ??= await _appointmentSurveyService.GetAppointmentSurveyReasons();
        }
    }
}
