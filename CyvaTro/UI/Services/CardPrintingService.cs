/*
 * Implements ICardPrintingService with Flurl calls on the enrollment API base URL from
 * IWebsiteInfoDataAccess: three POSTs and one GET, each under a "kiosk" path segment. The methods
 * keep no state beyond the injected services. Under Flurl's default settings, HTTP error statuses
 * surface as exceptions.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Contracts.Models.Scheduling;
using CyvaTro.Contracts.Models.Shipping;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.UI.Abstract;
using Flurl;
using Flurl.Http;

namespace CyvaTro.UI.Services
{
    /// <summary>
    /// Card copies, shipping and appointment events of a scheduling appointment, over the kiosk routes of the enrollment API.
    /// </summary>
    [Export(typeof(ICardPrintingService))]
    public class CardPrintingService : ICardPrintingService
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;
        private readonly ICurrentUser _currentUser;

        [ImportingConstructor]
        public CardPrintingService(IWebsiteInfoDataAccess websiteInfo, ICurrentUser currentUser)
        {
            _websiteInfo = websiteInfo;
            _currentUser = currentUser;
        }

        public async Task UpdateCardCopiesAsync(string appointmentId, int copies)
        {
            // The number of copies travels in the path, so appointment "A1" with 2 copies posts to
            // kiosk/shipping/A1/2 with no request body.
            await _websiteInfo.ApimEnrollment.AppendPathSegments("kiosk", "shipping", appointmentId, copies).PostAsync(null);
        }

        public async Task UpdateShippingMethodAsync(string appointmentId, string shippingMethod)
        {
            // Uses the same kiosk/shipping path as UpdateCardCopiesAsync but sends the appointment
            // id and method as a JSON body.
            await _websiteInfo.ApimEnrollment.AppendPathSegments("kiosk", "shipping")
                .PostJsonAsync(new ShippingUpdateModel { AppointmentId = appointmentId, ShippingMethod = shippingMethod });
        }

        public async Task AddAppointmentEventAsync(string appointmentId, AppointmentStatus status)
        {
            // The event records the current user's name as it is at the moment of the call.
            await _websiteInfo.ApimEnrollment.AppendPathSegments("kiosk", appointmentId, "event")
                .PostJsonAsync(new AppointmentEvent { AppointmentStatus = status, UserName = _currentUser.UserName });
        }

        public async Task<ShippingSummary[]> GetShippingMethodsAsync(string appointmentId)
        {
            // Calls the kiosk/shipping path with the appointment id as the last segment and reads
            // the JSON response into an array.
            return await _websiteInfo.ApimEnrollment.AppendPathSegments("kiosk", "shipping", appointmentId).GetJsonAsync<ShippingSummary[]>();
        }
    }
}
